using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
namespace TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;

/// <summary>
/// Contains the Entity Framework Core model configuration for the <see cref="YearScheduleItemRecord"/> table.
/// This class defines table structure, property constraints and required fields.
/// </summary>
public static class YearScheduleItemDatabaseModel
{
    /// <summary>
    /// Configures the Entity Framework model for the YearScheduleItem table.
    /// Defines schema constraints such as required fields and maximum lengths.
    /// </summary>
    /// <param name="modelBuilder">
    /// The <see cref="ModelBuilder"/> instance used to configure the database model.
    /// </param>
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<YearScheduleItemRecord>(entity =>
        {
            entity.HasKey(e => e.Id);
            // Code has no IsRequired call, so it may be left empty; when set, it holds at most two
            // characters.
            entity.Property(e => e.Code).HasMaxLength(2);
            entity.Property(e => e.Description).IsRequired().HasMaxLength(60);
            // Seven characters fit a hash sign followed by six hex digits.
            entity.Property(e => e.HtmlColor).IsRequired().HasMaxLength(7);
            // Hours is required, so every schedule item must carry a value.
            entity.Property(e => e.Hours).IsRequired();
        });
    }
}
