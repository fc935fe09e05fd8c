/*
 * Maps calculation period records to the database. Id is the key, Code is required, unique and at
 * most 10 characters long, and both period dates are required.
 */
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public static class CalculationPeriodDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<CalculationPeriodRecord>(entity =>
        {
            entity.HasKey(e => e.Id);

            // The unique index rejects duplicate codes in the database as well as in the handler's
            // checks.
            entity.HasIndex(e => e.Code)
               .IsUnique();

            entity.Property(e => e.Code)
                .IsRequired()
                .HasMaxLength(10);

            entity.Property(e => e.PeriodStart)
                .IsRequired();

            entity.Property(e => e.PeriodEnd)
                .IsRequired();
        });
    }
}
