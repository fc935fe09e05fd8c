/*
 * Declares two calendar queries, one for a whole year and one for a single employee. Each returns
 * a grid document inside a result.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.CalendarBuilder
{
    public interface ICalendarBuilderHandler
    {
        Task<Result<GridDocumentDto>> GetYearCalendar(RenderYearCalendarCommand command);
        Task<Result<GridDocumentDto>> GetEmployeeCalendar(RenderEmployeeCalendarCommand command);
    }
}
