/*
 * Carries one employee with its department to callers; DisplayText gives the name followed by the
 * code in parentheses, e.g. "Clerk (E01)".
 */
using TORSATRA.Kernel.Features.Basic.Departments;

namespace TORSATRA.Kernel.Features.Basic.Employees;

public record EmployeeDto( Guid Id,
                           string Code,
                           string Name,
                           bool IsActive,
                           Guid DepartmentId,
                           DepartmentDto Department)
{
    public string DisplayText => $"{Name} ({Code})";
}
