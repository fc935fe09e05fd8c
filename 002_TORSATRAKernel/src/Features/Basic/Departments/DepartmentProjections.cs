/*
 * Maps DepartmentRecord to DepartmentDto in two forms with the same field order: an in-memory
 * extension for a single record, and an IQueryable projection that EF Core translates into the
 * query itself. Both leave the DTO's Branch null when the record has no branch attached.
 */
using Microsoft.EntityFrameworkCore;
using TORSATRA.Kernel.Features.Basic.Branches;

namespace TORSATRA.Kernel.Features.Basic.Departments;

public static class DepartmentProjections
{
    public static DepartmentDto ToDto(this DepartmentRecord input) =>
        new(
            input.Id,
            input.Name,
            input.BranchId,
            input.Branch is null ? null : new BranchDto(input.Branch.Id, input.Branch.Code, input.Branch.Name));

    public static IQueryable<DepartmentDto> DepartmentToDto(this IQueryable<DepartmentRecord> query) =>
        query.Select(s => new DepartmentDto(
          s.Id,
          s.Name,
          s.BranchId,
          s.Branch == null ? null : new BranchDto(s.Branch.Id, s.Branch.Code, s.Branch.Name)
        ));
}
