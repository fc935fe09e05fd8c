/*
 * Maps link records to DTOs that nest the employee, its department and that department's branch.
 * Each level becomes null when its navigation property is null. ToDto converts one record already
 * in memory. ScheduleGroupEmployeeToDto adds the same mapping to a query as a Select, so the query
 * provider shapes the result.
 */
using System.Linq;
using TORSATRA.Kernel.Features.Basic.Employees;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;

public static class ScheduleGroupEmployeeProjections
{
    /// <summary>
    /// Reads only the navigation properties already set on the record. A null Employee gives a null
    /// employee DTO and stops the nesting there instead of throwing.
    /// </summary>
    public static ScheduleGroupEmployeeDto ToDto(this ScheduleGroupEmployeeRecord input)
    {
        return new ScheduleGroupEmployeeDto(
            input.Id,
            input.ScheduleGroupId,
            input.EmployeeId,
            input.Employee == null ? null : new EmployeeDto(
                input.Employee.Id, input.Employee.Code, input.Employee.Name, input.Employee.IsActive, input.Employee.DepartmentId,
                input.Employee.Department == null ? null : new Basic.Departments.DepartmentDto(
                    input.Employee.Department.Id, input.Employee.Department.Name, input.Employee.Department.BranchId,
                    input.Employee.Department.Branch == null ? null : new Basic.Branches.BranchDto(
                        input.Employee.Department.Branch.Id, 
                        input.Employee.Department.Branch.Code, 
                        input.Employee.Department.Branch.Name))));
    }

    /// <summary>
    /// The lambda becomes an expression tree for the query provider, so it must build the same DTO
    /// as ToDto. Changing one without the other makes query results and in-memory results differ.
    /// </summary>
    public static IQueryable<ScheduleGroupEmployeeDto> ScheduleGroupEmployeeToDto(this IQueryable<ScheduleGroupEmployeeRecord> query)
    {
        return query.Select(input => new ScheduleGroupEmployeeDto(
            input.Id,
            input.ScheduleGroupId,
            input.EmployeeId,
            input.Employee == null ? null : new EmployeeDto(
                input.Employee.Id, input.Employee.Code, input.Employee.Name, input.Employee.IsActive, input.Employee.DepartmentId,
                input.Employee.Department == null ? null : new Basic.Departments.DepartmentDto(
                    input.Employee.Department.Id, input.Employee.Department.Name, input.Employee.Department.BranchId,
                    input.Employee.Department.Branch == null ? null : new Basic.Branches.BranchDto(
                        input.Employee.Department.Branch.Id, input.Employee.Department.Branch.Code, input.Employee.Department.Branch.Name)))));
    }
}
