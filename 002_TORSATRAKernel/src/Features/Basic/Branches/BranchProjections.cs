/*
 * Converts branch records to DTOs, either on an in-memory entity or inside a database query.
 */
using System.Linq.Expressions;

namespace TORSATRA.Kernel.Features.Basic.Branches;

public static class BranchProjections
{
    public static BranchDto ToDto(this BranchRecord input) => new(input.Id, input.Code, input.Name);

    /// <summary>
    /// Written as a Select on IQueryable, so the provider translates it and fetches only the three
    /// columns.
    /// </summary>
    public static IQueryable<BranchDto> BranchToDto(this IQueryable<BranchRecord> query) =>
        query.Select(s => new BranchDto(
            s.Id,
            s.Code,
            s.Name)
        );
}
