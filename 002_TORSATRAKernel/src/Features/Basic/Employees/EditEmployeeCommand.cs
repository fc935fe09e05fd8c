/*
 * Carries an employee's identity and all of its editable fields for an update.
 */
namespace TORSATRA.Kernel.Features.Basic.Employees;

public record EditEmployeeCommand(Guid Id, string Code, string Name, bool IsActive, Guid DepartmentId)
{
    
}
