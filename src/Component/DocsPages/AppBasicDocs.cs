/*
 * Declares the inputs of a docs page shell: the content to show, optional centering, and header
 * and footer switches. It also takes a theme name and a color change mode, both cascaded by name
 * from an ancestor, plus an injected notification service and user info.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Configuration;
using Radzen;
using NorroNor.Services;
using static System.Net.WebRequestMethods;
using ColorCode;
using MudBlazor;
using Microsoft.AspNetCore.Components.Web;
using Modelo.Interfaces;
using Modelo.Shared.Services;
using static Modelo.Shared.Services.State;
using Modelo.Shared.Notification;

namespace NorroNor.Component.DocsPages
{
    public partial class AppBasicDocs
    {
        

        [Parameter]
        public RenderFragment? DocsContent { get; set; }

        [Parameter]
        public bool? Centered { get; set; }
        [Inject]
        private IEventNotificationService eventNotificationService { get; set; }
        [Inject]
        private IUserInfo userInfo { get; set; }
        [Parameter] public bool ShowFooter { get; set; }
        [Parameter] public bool ShowHeader { get; set; }
        /// <summary>
        /// The value is matched by cascade name, not by type, so an ancestor must supply a value
        /// named ColorTheme.
        /// </summary>
        [CascadingParameter(Name = "ColorTheme")] public string? ColorTheme { get; set; }
        [CascadingParameter(Name ="ModeChangeColor")] public ModoCambioColor ModeChangeColor { get; set; }
    }
}
