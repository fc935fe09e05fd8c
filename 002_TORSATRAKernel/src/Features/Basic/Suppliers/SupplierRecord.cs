/*
 * Holds a supplier's id, code, name and active flag; new records start active.
 */
namespace TORSATRA.Kernel.Features.Basic.Suppliers;

public class SupplierRecord
{
   public Guid Id { get; set; }
   public string Code { get; set; } = "";
   public string Name { get; set; } = "";
   public bool IsActive { get; set; } = true;
}
