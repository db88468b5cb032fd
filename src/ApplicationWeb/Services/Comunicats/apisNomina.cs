using System.Net.Http.Json;
using Modelo.DTO;

namespace ApplicationWeb.Services.Comunicats;

/// <summary>Writes a corrected value back into the property it was read from.</summary>
public delegate void PropertyAccessorCallback<T>(T value);

public static class apisViewBag
{
    /// <summary>The signed-in employee's id.</summary>
    public static int UserID { get; set; }
}

/// <summary>The HTTP client of the payroll web API, at ApisNomina:BaseAddress.</summary>
public class apisNomina(HttpClient http)
{
    public async Task<rslMensaje<EmpleadoDTO>> Login(LoginDTO login) =>
        await Answer<EmpleadoDTO>(await http.PostAsJsonAsync("api/login", login));

    /// <summary>The employee's department in that payroll; 0 when the API answers an error.</summary>
    public async Task<int> GetDepartamentoByEmpleado(int idEmpleado, int idnomina) =>
        (await Answer<int>(await http.GetAsync($"api/nomina/{idnomina}/empleados/{idEmpleado}/departamento"))).GetValueObject();

    public async Task<rslMensaje<AsistenciaDiasTrabajadosResponse>> AddEditAsistencias_DiasTrabajados(Asistencias_DiasTrabajados_DTO dto) =>
        await Answer<AsistenciaDiasTrabajadosResponse>(await http.PostAsJsonAsync("api/asistencias/diastrabajados", dto));

    private static async Task<rslMensaje<T>> Answer<T>(HttpResponseMessage response) =>
        (await response.Content.ReadFromJsonAsync<rslMensaje<T>>())!;
}
