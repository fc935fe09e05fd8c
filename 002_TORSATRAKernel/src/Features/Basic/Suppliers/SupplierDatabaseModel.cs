/*
 * Configures the EF Core mapping for SupplierRecord: Id is the key, Code is required, at most 10
 * characters and unique through an index, and Name is capped at 30 characters.
 */
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Basic.Suppliers;

public static class SupplierDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<SupplierRecord>(entity =>
        {
            entity.HasKey(e => e.Id);
            entity.HasIndex(e => e.Code).IsUnique();

            entity.Property(e => e.Code).IsRequired().HasMaxLength(10);
            entity.Property(e => e.Name).HasMaxLength(30);
        });
    }
}
