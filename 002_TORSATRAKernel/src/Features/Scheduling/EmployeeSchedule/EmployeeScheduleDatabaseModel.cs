/*
 * Configures how schedule records are stored: each row belongs to one employee, one schedule group
 * and one schedule type, and all four of its key fields are mandatory. A composite unique index
 * allows at most one record per employee, date and schedule group.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule
{
    public static class EmployeeScheduleDatabaseModel
    {
        public static void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<EmployeeScheduleRecord>(entity =>
            {
                entity.HasKey(e => e.Id);
                // A second insert for the same employee, date and group fails at the database,
                // whatever its schedule type.
                entity.HasIndex(e => new { e.EmployeeId, e.Timestamp, e.ScheduleGroupId }).IsUnique();

                // Deleting an employee, schedule group or schedule type also deletes that parent's
                // schedule records.
                entity.HasOne(e => e.Employee)
                    .WithMany(c => c.ScheduledItems)
                    .HasForeignKey(e => e.EmployeeId)
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade);

                entity.HasOne(e => e.ScheduleGroup)
                .WithMany(c => c.ScheduledItems)
                .HasForeignKey(e => e.ScheduleGroupId)
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade);

                entity.HasOne(e => e.ScheduleType)
                .WithMany(c => c.ScheduledItems)
                .HasForeignKey(e => e.ScheduleTypeId)
                    .IsRequired()
                    .OnDelete(DeleteBehavior.Cascade);

                entity.Property(e => e.Timestamp).IsRequired();
                entity.Property(e => e.ScheduleTypeId).IsRequired();
                entity.Property(e => e.EmployeeId).IsRequired();
                entity.Property(e => e.ScheduleGroupId).IsRequired();
            });
        }
    }
}
