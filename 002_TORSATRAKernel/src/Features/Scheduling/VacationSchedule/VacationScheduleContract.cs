/*
 * Defines the request and result shapes passed through the vacation schedule handler, and maps
 * VacationScheduleRecord into the Entity Framework model. Each row stands for one employee on one
 * day with one schedule type. OnModelCreating must run on the model builder for the key, the
 * unique index and both foreign keys to exist.
 */
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using Microsoft.EntityFrameworkCore;
using System;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule;

public record AddRangeVacationScheduleCommand(DateOnly StartTimestamp, DateOnly EndTimestamp, Guid EmployeeId, Guid ScheduleTypeId);
public record GetRangeVacationScheduleByEmployeeCommand(DateOnly StartTimestamp, DateOnly EndTimestamp, Guid EmployeeId);
public record GetRangeVacationScheduleByDepartmentCommand(DateOnly StartTimestamp, DateOnly EndTimestamp, Guid DepartmentId);
public record RemoveVacationScheduleCommand(DateOnly Timestamp, Guid EmployeeId);
public record RemoveRangeVacationScheduleCommand(DateOnly StartTimestamp, DateOnly EndTimestamp, Guid EmployeeId);
public record VacationScheduleDto(DateOnly Timestamp, Guid EmployeeId, Guid ScheduleTypeId);

public static class VacationScheduleDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<VacationScheduleRecord>(entity =>
        {
            entity.HasKey(e => e.Id);
            // At most one record per employee per day, so the database rejects a second assignment
            // for the same pair.
            entity.HasIndex(e => new { e.EmployeeId, e.Timestamp }).IsUnique();
            // Both relations cascade, so deleting a schedule type or an employee deletes its
            // schedule rows too.
            entity.HasOne(e => e.ScheduleType).WithMany(c => c.ScheduledItems).HasForeignKey(e => e.ScheduleTypeId).IsRequired().OnDelete(DeleteBehavior.Cascade);
            entity.HasOne(e => e.Employee).WithMany(c => c.ScheduledVacationItems).HasForeignKey(e => e.EmployeeId).IsRequired().OnDelete(DeleteBehavior.Cascade);
            entity.Property(e => e.Timestamp).IsRequired();
            entity.Property(e => e.ScheduleTypeId).IsRequired();
            entity.Property(e => e.EmployeeId).IsRequired();
        });
    }
}
