/*
 * Pairs a scheduled date with the id of its schedule type.
 */
using System;

namespace TORSATRA.Kernel.Features.Scheduling.YearSchedule;

public record YearScheduleDto(DateOnly Timestamp,Guid ScheduleTypeId);
