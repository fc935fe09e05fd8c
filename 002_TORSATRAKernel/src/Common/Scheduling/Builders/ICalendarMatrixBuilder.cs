/*
 * Contract that turns one year's date-keyed schedule items into a GridMatrix.
 */
using TORSATRA.Kernel.DataObjects;
using TORSATRA.Shared.Features.Scheduling.Contracts;

namespace TORSATRA.Kernel.Common.Scheduling.Builders;

public interface ICalendarMatrixBuilder
{
    GridMatrix RenderCalendar(int year, Dictionary<DateOnly, ScheduleItemDto> dataset);
}
