/*
 * Branch data returned to callers, with a combined code-and-name label.
 */
namespace TORSATRA.Kernel.Features.Basic.Branches;

public record BranchDto(Guid Id, string Code, string Name)
{
    /// <summary>
    /// For example, code "B1" and name "North" give "B1 - North".
    /// </summary>
    public string DisplayText => $"{Code} - {Name}";
}
