// Stand-in for the payroll ("nómina") web API that apisNomina calls, and the plain sign-in
// stand-in: an in-memory server seeded with a few employees, for running and testing the app.
using System.Collections.Concurrent;
using System.Xml.Linq;
using Modelo.DTO;

// Serves the three routes that apisNomina calls, from an in-memory employee table and a
// worked-days dictionary keyed by payroll, employee and week. Each route answers an rslMensaje
// whose Mensaje is built by Mensaje. Failures set anError and leave Valor at its default, so the
// department lookup yields 0.
var empleados = new Dictionary<int, (EmpleadoDTO Empleado, string Password)>
{
    [1001] = (new(1001, "Ana López", "Nomina", 10), "ana123"),
    [1002] = (new(1002, "Luis Pérez", "Nomina", 20), "luis123"),
    [1003] = (new(1003, "Marta Ruiz", "Consulta", 30), "marta123"),
};
var diasTrabajados = new ConcurrentDictionary<(int, int, int), AsistenciaDiasTrabajadosResponse>();

var app = WebApplication.CreateBuilder(args).Build();

app.MapPost("/api/login", (LoginDTO login) =>
    string.IsNullOrWhiteSpace(login.numero) || string.IsNullOrEmpty(login.password)
        ? Error<EmpleadoDTO>("Capture el número de empleado y la contraseña.")
        : int.TryParse(login.numero, out var id) && empleados.TryGetValue(id, out var e) && e.Password == login.password
            ? Answer(e.Empleado, "Bienvenido", e.Empleado.Nombre)
            : Error<EmpleadoDTO>("Número de empleado o contraseña incorrectos."));

app.MapGet("/api/nomina/{idnomina}/empleados/{id}/departamento", (int idnomina, int id) =>
    empleados.TryGetValue(id, out var e)
        ? Answer(e.Empleado.idDepartamento, "Departamento", $"{e.Empleado.Nombre}: departamento {e.Empleado.idDepartamento}")
        : Error<int>($"El empleado {id} no existe."));

app.MapPost("/api/asistencias/diastrabajados", (AsistenciaDiasTrabajadosResponse dto) =>
{
    if (!empleados.TryGetValue(dto.idEmpleado, out var e))
    {
        return Error<AsistenciaDiasTrabajadosResponse>($"El empleado {dto.idEmpleado} no existe.");
    }
    var clave = (dto.idnomina, dto.idEmpleado, dto.NumSemana);
    var registro = $"{e.Empleado.Nombre}, semana {dto.NumSemana} de la nómina {dto.idnomina}";
    var agregar = dto.Operacion == 1;
    if (agregar == diasTrabajados.ContainsKey(clave))
    {
        return Error<AsistenciaDiasTrabajadosResponse>(agregar ? $"Ya hay días trabajados de {registro}." : $"No hay días trabajados de {registro}.");
    }
    diasTrabajados[clave] = dto;
    return Answer(dto, agregar ? "Días trabajados guardados" : "Días trabajados actualizados",
        $"{registro}: {dto.DiasTrabajados} días, {dto.HorasIndemnizacion} horas de indemnización, {dto.HorasNumeroTurno} horas por turno.");
});

app.Run();

static rslMensaje<T> Answer<T>(T valor, string titulo, string texto) =>
    new() { Valor = valor, Mensaje = Mensaje(titulo, texto).ToString() };

static rslMensaje<T> Error<T>(string texto) => new() { anError = true, Mensaje = Mensaje("Error", texto).ToString() };

static XElement Mensaje(string titulo, string texto) => new("Mensaje",
    new XElement("TituloTexto", titulo), new XElement("MensajeTexto", texto),
    new XElement("Botontext", "Aceptar"), new XElement("ActionParameters", titulo));
