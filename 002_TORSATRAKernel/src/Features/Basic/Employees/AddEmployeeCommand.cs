/*
 * Carries the code, name and department needed to create an employee.
 */
namespace TORSATRA.Kernel.Features.Basic.Employees;

public record AddEmployeeCommand(string Code, string Name, Guid DepartmentId)
{

}
