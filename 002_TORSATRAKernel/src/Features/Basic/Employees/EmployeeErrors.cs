/*
 * Error codes for employees: missing code, name, id or department id, an invalid department id, an
 * over-long code or name, a duplicate code, and not found, all prefixed KernelError.Employee.
 */
namespace TORSATRA.Kernel.Features.Basic.Employees;

public static class EmployeeErrors
{
    public const string CodeMissing = "KernelError.Employee.Code.Missing";
    public const string NameMissing = "KernelError.Employee.Name.Missing";
    public const string IdMissing = "KernelError.Employee.Id.Missing";
    public const string DepartmentIdMissing = "KernelError.Employee.DepartmentId.Missing";

    public const string InvalidDepartmentId = "KernelError.Employee.DepartmentId.Invalid";

    public const string CodeTooLong = "KernelError.Employee.Code.TooLong";
    public const string NameTooLong = "KernelError.Employee.Name.TooLong";

    /// <summary>
    /// As with branches and calculation periods, only the code has a duplicate error.
    /// </summary>
    public const string DuplicateCode = "KernelError.Employee.Code.Duplicate";

    public const string NotFound = "KernelError.Employee.NotFound";
}
