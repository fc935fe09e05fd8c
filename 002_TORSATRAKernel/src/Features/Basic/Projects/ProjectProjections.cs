/*
 * Maps project records to DTOs in two ways: once for a record already in memory, and once as an
 * IQueryable projection that EF Core can translate into SQL. Both build the same shape, including
 * a nested branch or null, and must be changed together.
 */
using TORSATRA.Kernel.Features.Basic.Branches;

namespace TORSATRA.Kernel.Features.Basic.Projects;
public static class ProjectProjections
{
    public static ProjectDto ToDto(this ProjectRecord input) => new(
          input.Id,
          input.Code,
          input.Name,
          input.IsActive,
          input.BranchId,
          input.Branch == null ? null :
            new BranchDto(
             input.Branch.Id,
             input.Branch.Code,
             input.Branch.Name
            )
      );

    /// <summary>
    /// Because this is an expression inside Select, the query provider translates the Branch null
    /// test into SQL, and no Include is needed to fill the nested branch.
    /// </summary>
    public static IQueryable<ProjectDto> ProjectToDto(this IQueryable<ProjectRecord> query)
        => query.Select(s =>
            new ProjectDto(
                s.Id,
                s.Code,
                s.Name,
                s.IsActive,
                s.BranchId,
                s.Branch == null ? null :
                    new BranchDto(
                        s.Branch.Id,
                        s.Branch.Code,
                        s.Branch.Name
                    )
            )
        );
}
