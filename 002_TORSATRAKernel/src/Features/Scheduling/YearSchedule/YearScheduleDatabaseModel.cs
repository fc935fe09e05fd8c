/*
 * Maps year schedule records for Entity Framework Core: a key on Id, at most one record per date,
 * and a required schedule type. It takes effect only when OnModelCreating is called with the
 * context's ModelBuilder.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace TORSATRA.Kernel.Features.Scheduling.YearSchedule;

public static class YearScheduleDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<YearScheduleRecord>(entity =>
        {
            entity.HasKey(e => e.Id);

            // Unique, so saving a second record for an already scheduled date fails in the
            // database.
            entity.HasIndex(e => new { e.Timestamp })
              .IsUnique();

            // Cascade delete: removing a schedule type removes all of its scheduled records.
            entity.HasOne(e => e.ScheduleType)
           .WithMany(c=>c.ScheduledItems)
               .HasForeignKey(e => e.ScheduleTypeId)
               .IsRequired()
               .OnDelete(DeleteBehavior.Cascade);

            entity.HasIndex(e => e.Timestamp)
              .IsUnique();

            entity.Property(e => e.Timestamp).IsRequired();
            entity.Property(e => e.ScheduleTypeId).IsRequired();
        });
    }
}
