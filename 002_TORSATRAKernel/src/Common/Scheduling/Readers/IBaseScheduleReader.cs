/*
 * Contract for reading schedule data that carries no employee key: date-keyed items for a range, a
 * list of items filtered by ScheduleItemsType, and calculation periods overlapping a range.
 */
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;
using FluentResults;

namespace TORSATRA.Kernel.Common.Scheduling.Readers;

public interface IBaseScheduleReader
{
    /// <summary>
    /// The result maps each DateOnly to one ScheduleItemDto, so a date holds at most one item.
    /// </summary>
    Task<Result<Dictionary<DateOnly, ScheduleItemDto>>> GetYearSchedule(
                                                            DateOnly startDate,
                                                            DateOnly endDate);

    /// <summary>
    /// operationalItem is optional and defaults to null.
    /// </summary>
    Task<Result<List<ScheduleItemDto>>> GetScheduleItemsList(
                                            ScheduleItemsType filter,
                                            ScheduleItemDto? operationalItem = null);

    /// <summary>
    /// Returns the calculation periods that overlap the date range.
    /// </summary>
    Task<Result<List<CalculationPeriodDto>>> GetCalculationPeriods(
                                                DateOnly startDate,
                                                DateOnly endDate);
}
