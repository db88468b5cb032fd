namespace Modelo.DTO;

public class Asistencias_DiasTrabajados_DTO
{
    /// <summary>1 adds the record, 2 updates it.</summary>
    public int Operacion { get; set; }
    public int idnomina { get; set; }
    public int idDepartamento { get; set; }
    public int idEmpleado { get; set; }
    public int NumSemana { get; set; }
    public double DiasTrabajados { get; set; }
    public double HorasIndemnizacion { get; set; }
    public double HorasNumeroTurno { get; set; }
}

/// <summary>The worked-days record as the payroll API saved it.</summary>
public class AsistenciaDiasTrabajadosResponse : Asistencias_DiasTrabajados_DTO
{
}
