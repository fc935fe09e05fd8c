/*
 * Configures the branch table's key, a unique index on code and required, length-limited code and
 * name columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace TORSATRA.Kernel.Features.Basic.Branches;

public static class BranchDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<BranchRecord>(entity =>
        {
            entity.HasKey(e => e.Id);
            entity.HasIndex(e => e.Code).IsUnique();
            // These limits hold at database level; the handler checks lengths against
            // BranchValidation before saving.
            entity.Property(e => e.Code).HasMaxLength(5).IsRequired();
            entity.Property(e => e.Name).HasMaxLength(60).IsRequired();
        });
    }
}
