using System.Xml.Linq;

namespace Modelo.DTO;

/// <summary>
/// An answer of the payroll API: the value, and a message in XML with MensajeTexto, TituloTexto,
/// Botontext and ActionParameters.
/// </summary>
public class rslMensaje<T>
{
    public bool anError { get; set; }
    public T? Valor { get; set; }
    public string Mensaje { get; set; } = "<Mensaje />";

    public T? GetValueObject() => Valor;

    public XElement GetValueMessage() => XElement.Parse(Mensaje);
}

public record LoginDTO(string? numero, string? password);

public record EmpleadoDTO(int idEmpleado, string Nombre, string Rol, int idDepartamento);
