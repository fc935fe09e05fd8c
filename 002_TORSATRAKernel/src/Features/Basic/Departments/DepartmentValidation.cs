namespace TORSATRA.Kernel.Features.Basic.Departments;

/// <summary>
/// The limit follows the nvarchar(60) column.
/// </summary>
public static class DepartmentValidation
{
    public const int MaxDepartmentNameLength = 60; // nvarchar(60) in SQL server
}
