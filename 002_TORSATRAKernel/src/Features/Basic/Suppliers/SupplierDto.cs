/*
 * Read-only supplier shape returned by the handler, with a combined code-and-name label.
 */
namespace TORSATRA.Kernel.Features.Basic.Suppliers;

public record SupplierDto(
    Guid Id,
    string Code,
    string Name,
    bool IsActive
)
{
    // Convenient for displays
    public string DisplayText => $"{Code} - {Name}";
}
