/*
 * Configures Entity Framework's model for schedule type records with an Id key, length limits, and
 * Description, HtmlColor and Hours marked as required. Callers pass in the application's
 * ModelBuilder while the model is being created.
 */
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems
{
    public static class VacationScheduleItemDatabaseModel
    {
        public static void OnModelCreating(
            ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<VacationScheduleItemRecord>(entity =>
            {
                entity.HasKey(e =>
                    e.Id);

                // Code is limited to two characters but is not marked as required in this
                // configuration.
                entity
                    .Property(e => e.Code)
                    .HasMaxLength(2);

                entity
                    .Property(e => e.Description)
                    .IsRequired()
                    .HasMaxLength(60);

                entity
                    .Property(e => e.HtmlColor)
                    .IsRequired()
                    .HasMaxLength(7);

                entity
                    .Property(e => e.Hours)
                    .IsRequired();
            });
        }
    }
}
