/*
 * A plain, settable implementation of IUserInfo: an employee id and an optional name.
 */
using Modelo.Interfaces;

namespace Modelo.ClasesGenericas;

public class UserInfo : IUserInfo
{
    public int idEmpleado { get; set; }
    public string? Nombre { get; set; }
}
