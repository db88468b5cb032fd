/*
 * Backs a form that adds or edits a worked-days attendance record for one payroll. On init it
 * stamps the bound model with the operation and payroll id, and looks up a department for the
 * current user. Submit sends the model to the payroll API. When the response reports no error, it
 * shows a modal dialog built from the returned message. After each render the browser theme is
 * re-read so dialog icons and colors match. Three helpers keep numeric inputs inside fixed ranges.
 */
using ApplicationWeb.Services.Comunicats;
using Microsoft.AspNetCore.Components;
using Modelo.DTO;
using Microsoft.JSInterop;
using Modelo.Interfaces;
using static Modelo.Shared.Services.State;
using Radzen;
using Radzen.Blazor;

namespace NorroNor.Pages.Nomina.Asistencias.DiasTrabajados
{
    public partial class AddUpdDiasTrabajados
    {

        private string localIcon;
        private string _cveTipo;
        private bool _discapacidad;
        private bool isProcessing;
        [Parameter] public Asistencias_DiasTrabajados_DTO? model { get; set; }
        [Parameter]
        public EventCallback<Asistencias_DiasTrabajados_DTO?> ModelChanged { get; set; }
        [Parameter]
        public int idnomina { get; set; }
        [Parameter] public int NumSemana { get; set; }
        [Parameter]
        public int Operacion { get; set; }
        [Parameter] public int FromFinxSemana { get; set; }
        [Parameter] public int ToFinxSemana { get; set; }
        [CascadingParameter(Name = "ColorTheme")] public string? ColorTheme { get; set; }
        [CascadingParameter(Name ="ModeChangeColor")] public ModoCambioColor? ModeChangeColor { get; set; }
        [Parameter] public EventCallback<bool> ChangeglbSetVisOpc { get; set; }
        [Parameter] public EventCallback<Asistencias_DiasTrabajados_DTO> Closeditpanel { get; set; }
        [Inject] private apisNomina apinomina { get; set; }

        protected override async Task OnInitializedAsync() => await DepartamentoEnCatalogoEmpleados();

        /// <summary>
        /// This runs after every render, not only the first. When the theme differs, the extra
        /// StateHasChanged causes one more render, whose check then finds the themes equal and
        /// stops.
        /// </summary>
        protected override Task OnAfterRenderAsync(bool firstRender) => GetTheme();

        private async Task GetTheme()
        {
            var theme = await JS.InvokeAsync<string>("getTheme", string.Empty);

            if (CurrentTheme != theme)
            {
                CurrentTheme = theme;
                await InvokeAsync(StateHasChanged);
            }
        }

        private async Task DepartamentoEnCatalogoEmpleados()
        {
            // HandleSubmit sends this model as it stands, so Operacion and idnomina must be set
            // here before any submit.
            model.Operacion = Operacion;
            model.idnomina = idnomina;
            // The department is looked up for the user id held in apisViewBag, not for an employee
            // picked on the form.
            model.idDepartamento = await apinomina.GetDepartamentoByEmpleado(apisViewBag.UserID, idnomina);
            isProcessing = false;
        }

        private async Task HandleSubmit()
        {
            // isProcessing stays true until the dialog is closed, because the dialog result is
            // awaited before the flag is reset. On an error response no dialog is shown and the
            // flag is simply cleared.
            isProcessing = true;
            rslMensaje<AsistenciaDiasTrabajadosResponse> resp = await apinomina.AddEditAsistencias_DiasTrabajados(model);

            if (resp.anError == false)
            {
                var itemRecibido = resp.GetValueObject();
                var message = resp.GetValueMessage();
                statusType = SubmitStatusConstants.Success;
                // Text, title, button label and action are read from named child elements of the
                // returned message. The icon and background depend on the current theme, the color
                // mode and the title text.
                var parametros = new DialogParameters<UniversalDialog>
                                {
                    { x => x.ContentParameters, message!.Element("MensajeTexto")!.Value},
                    { x => x.TitleParameters, message.Element("TituloTexto")!.Value},
                    { x => x.Botontext, message.Element("Botontext")!.Value},
                    { x => x.ActionParameters, message.Element("ActionParameters")!.Value},
                    { x => x.IconBool, StaticThemesColors.IconoDialog(CurrentTheme!, ModeChangeColor!, message.Element("TituloTexto")!.Value) },
                    { x => x.isSvg, false },
                    { x => x.CloseWithBtnX, false },
                    { x => x.ColorFondo, StaticThemesColors.ColorFondoDialog(CurrentTheme!, ModeChangeColor!) },
                };
                // The dialog can only be closed from inside it: there is no close button, the
                // Escape key does nothing and a backdrop click does nothing.
                var opciones = new DialogOptions
                {
                    CloseButton = false,
                    CloseOnEscapeKey = false,
                    Position = DialogPosition.Center,
                    BackdropClick = false,
                };
                var dialog = await DialogService.ShowAsync<UniversalDialog>(null, parametros, opciones);
                var result = await dialog.Result;
            }

            isProcessing = false;
        }

        private void closeDialog() => Closeditpanel.InvokeAsync(null);

        
        /// <summary>
        /// Keeps a value within 0 to 54. A negative value becomes 0, since clamping it to 0..1 can
        /// only give 0. A value of 60 becomes 54. Values already inside the range leave the
        /// callback uncalled.
        /// </summary>
        void ValidarNumeric3Range(double value, PropertyAccessorCallback<double> callback, string name)
        {
            if (value < 0)
            {
                callback(Math.Clamp(value, 0, 1));
            }

            if (value > 54)
            {
                callback(Math.Clamp(value, 0, 54));
            }
        }

        /// <summary>
        /// Same scheme with a ceiling of 45: -3 becomes 0, 46 becomes 45, and 20 is left alone.
        /// </summary>
        void HorasRangeIndeminizacion(double value, PropertyAccessorCallback<double> callback, string name)
        {
            if (value < 0)
            {
                callback(Math.Clamp(value, 0, 1));
            }

            if (value > 45)
            {
                callback(Math.Clamp(value, 0, 45));
            }
        }

        /// <summary>
        /// Same rule as HorasRangeIndeminizacion: -5 -&gt; 0, 50 -&gt; 45.
        /// </summary>
        void HorasNumeroTurnoRange(double value, PropertyAccessorCallback<double> callback, string name)
        {
            if (value < 0)
            {
                callback(Math.Clamp(value, 0, 1));
            }

            if (value > 45)
            {
                callback(Math.Clamp(value, 0, 45));
            }
        }
    }
}
