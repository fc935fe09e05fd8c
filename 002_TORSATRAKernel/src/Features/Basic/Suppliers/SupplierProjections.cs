using System.Linq.Expressions;

namespace TORSATRA.Kernel.Features.Basic.Suppliers;

/// <summary>
/// Projections from supplier records to their public DTO.
/// </summary>
public static class SupplierProjections
{
   /// <summary>
   /// Reshapes a supplier record into its public DTO.
   /// </summary>
   public static SupplierDto ToDto(this SupplierRecord input) 
   {
      // Same field order as the query projection; keep both in step when the DTO changes.
      return new SupplierDto(input.Id, input.Code, input.Name, input.IsActive);
   }

   /// <summary>
   /// Projects a supplier query into a query of <see cref="SupplierDto"/>. The
   /// result stays an <see cref="IQueryable{T}"/>, so callers can keep filtering
   /// or ordering it.
   /// </summary>
   public static IQueryable<SupplierDto> SupplierToDto(this IQueryable<SupplierRecord> query) 
   {
      // Kept as an expression tree so a query provider can translate the constructor call instead
      // of running it in memory.
      Expression<Func<SupplierRecord, SupplierDto>> projection = 
         (input) => new SupplierDto(input.Id, input.Code, input.Name, input.IsActive);

      return query.Select(projection);
   }
}
