/*
 * Mirrors the schedule builder handler contract, with the caller's user context and a cancellation
 * token added to each method. All three builders return the same GridDocumentDto type used by the
 * calendar builder contracts, so the result of any of these builders has the same shape as a
 * rendered calendar.
 */
using TORSATRA.Kernel.Features.Scheduling.CalendarBuilder;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleBuilder
{
    public interface IScheduleBuilderProcessor
    {
        Task<Result<GridDocumentDto>> CreateEmployeeProjectGroupSchedule(
            CreateEmployeeProjectGroupScheduleCommand command,
            IUserContext userContext,
            CancellationToken ct);

        Task<Result<GridDocumentDto>> CreateEmployeeProjectSchedule(
            CreateEmployeeProjectScheduleCommand command,
            IUserContext userContext,
            CancellationToken ct);

        Task<Result<GridDocumentDto>> CreateVacationSchedule(
        CreateVacationScheduleCommand command,
        IUserContext userContext,
        CancellationToken ct);
    }
}
