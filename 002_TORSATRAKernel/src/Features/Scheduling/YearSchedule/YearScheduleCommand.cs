/*
 * Inputs for adding, reading and removing year schedule entries keyed by calendar date; the range
 * forms take a start and an end date instead of one.
 */
using System;

namespace TORSATRA.Kernel.Features.Scheduling.YearSchedule;

public record AddYearScheduleCommand(DateOnly Timestamp, Guid ScheduleTypeId);

public record AddRangeYearScheduleCommand(DateOnly StartTimestamp, DateOnly EndTimestamp, Guid ScheduleTypeId);

public record GetRangeYearScheduleCommand(DateOnly StartTimestamp, DateOnly EndTimestamp);

public record RemoveYearScheduleCommand(DateOnly Timestamp);

public record RemoveRangeYearScheduleCommand(DateOnly StartTimestamp, DateOnly EndTimestamp);
