/*
 * Positional record pairing a single day with a schedule group, employee and schedule type.
 */
using System;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;

public record EmployeeScheduleDto(
    DateOnly Timestamp,
    Guid ScheduleGroupId,
    Guid EmployeeId,
    Guid ScheduleTypeId
);
