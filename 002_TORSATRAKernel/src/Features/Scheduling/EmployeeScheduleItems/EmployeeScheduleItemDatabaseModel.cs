using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems;

/// <summary>
/// This class is used to keep database model related to employee schedule item
/// </summary>
public static class EmployeeScheduleItemDatabaseModel
{
    /// <summary>
    /// This method will handle employee schedule items
    /// </summary>
    /// <param name="modelBuilder">Database model builder</param>
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<EmployeeScheduleItemRecord>(entity =>
        {
            entity.HasKey(e => e.Id);
            // Code is optional and holds at most 2 characters.
            entity.Property(e => e.Code).HasMaxLength(2);
            entity.Property(e => e.Description).IsRequired().HasMaxLength(60);
            // Seven characters fit an HTML colour in "#RRGGBB" form. The handler's exact-length
            // colour check has to agree with this column size.
            entity.Property(e => e.HtmlColor).IsRequired().HasMaxLength(7);
            entity.Property(e => e.Hours).IsRequired();
        });
    }
}
