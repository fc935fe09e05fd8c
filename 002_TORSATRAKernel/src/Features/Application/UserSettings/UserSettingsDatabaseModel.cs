/*
 * Configures the Entity Framework Core mapping of UserSettingsRecord on a given ModelBuilder,
 * making Id the key and EmployeeId, Theme and both week counts required columns.
 */
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Application.UserSettings;

public static class UserSettingsDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<UserSettingsRecord>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.Property(e => e.EmployeeId).IsRequired();
            // IsRequired on the string Theme makes its column non-nullable; the int week counts
            // are non-nullable already.
            entity.Property(e => e.Theme).IsRequired();
            entity.Property(e => e.VacationScheduleWeeks).IsRequired();
            entity.Property(e => e.EmployeeScheduleWeeks).IsRequired();

            // Relationship: UserSettings belongs to an Employee
            // When an employee is deleted, their settings are deleted too.
            entity.HasOne(e => e.Employee)
                  .WithMany(c => c.UserSettings)
                  .HasForeignKey(e => e.EmployeeId)
                  .IsRequired()
                  .OnDelete(DeleteBehavior.Cascade);
        });
    }
}
