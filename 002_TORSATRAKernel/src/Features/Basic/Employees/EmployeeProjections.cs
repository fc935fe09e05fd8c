/*
 * Converts employee records into employee dtos, nesting the department and its branch only where
 * those references are set. ToDto works on a record already in memory. EmployeeToDto builds the
 * same shape inside a query Select, so the projection stays part of the query instead of running
 * after each record is loaded.
 */
using TORSATRA.Kernel.Features.Basic.Branches;
using TORSATRA.Kernel.Features.Basic.Departments;
namespace TORSATRA.Kernel.Features.Basic.Employees;
public static class EmployeeProjections
{
    public static EmployeeDto ToDto(this EmployeeRecord input)
    {
        return new EmployeeDto(
            input.Id,
            input.Code,
            input.Name,
            input.IsActive,
            input.DepartmentId,
            input.Department == null ? null : new DepartmentDto(
                input.Department.Id,
                input.Department.Name,
                input.Department.BranchId,
                input.Department.Branch == null ? null : new BranchDto(input.Department.Branch.Id, input.Department.Branch.Code, input.Department.Branch.Name)));
    }
    public static IQueryable<EmployeeDto> EmployeeToDto(this IQueryable<EmployeeRecord> query)
    {
        return query.Select(s =>
            new EmployeeDto(
                s.Id,
                s.Code,
                s.Name,
                s.IsActive,
                s.DepartmentId,
                s.Department == null ? null : new DepartmentDto(
                    s.Department.Id,
                    s.Department.Name,
                    s.Department.BranchId,
                    s.Department.Branch == null ? null : new BranchDto(s.Department.Branch.Id, s.Department.Branch.Code, s.Department.Branch.Name))));
    }
}
