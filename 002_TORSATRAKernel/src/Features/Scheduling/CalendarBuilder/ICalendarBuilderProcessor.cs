/*
 * Declares the same two calendar queries as the handler contract, but each also takes the caller's
 * user context and a cancellation token. Both return a GridDocumentDto from the shared scheduling
 * contracts inside a result.
 */
using TORSATRA.Kernel.Features.Scheduling.ScheduleBuilder;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.CalendarBuilder
{
    public interface ICalendarBuilderProcessor
    {
        Task<Result<GridDocumentDto>> GetEmployeeCalendar(RenderEmployeeCalendarCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<GridDocumentDto>> GetYearCalendar(RenderYearCalendarCommand command, IUserContext userContext, CancellationToken ct);
    }
}
