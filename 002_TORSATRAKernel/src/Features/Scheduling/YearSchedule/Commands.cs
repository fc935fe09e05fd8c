/*
 * Positional records carrying the inputs for reading, adding and removing year schedule entries,
 * for either one date or a date range.
 */
using System;

namespace TORSATRA.Kernel.Features.Scheduling.YearSchedule
{
    public record GetRangeYearScheduleCommand(
        DateOnly FromDate,
        DateOnly ToDate);

    public record AddYearScheduleCommand(
        Guid ScheduleItemId,
        DateOnly Date);

    public record AddRangeYearScheduleCommand(
        Guid ScheduleItemId,
        DateOnly FromDate,
        DateOnly ToDate);
    public record RemoveYearScheduleCommand(
        Guid Id);

    /// <summary>
    /// Removal by range carries only the two dates.
    /// </summary>
    public record RemoveRangeYearScheduleCommand(
        DateOnly FromDate,
        DateOnly ToDate);
}
