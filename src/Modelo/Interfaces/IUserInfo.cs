/*
 * A contract for an employee id and an optional name, both settable.
 */
namespace Modelo.Interfaces;

public interface IUserInfo
{
    int idEmpleado { get; set; }
    string? Nombre { get; set; }
}
