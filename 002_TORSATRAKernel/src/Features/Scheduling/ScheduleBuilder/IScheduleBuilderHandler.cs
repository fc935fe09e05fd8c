/*
 * Declares three schedule builders, for vacation, employee project group and employee project
 * views. Each takes one command and returns a grid document inside a result.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleBuilder
{
    public interface IScheduleBuilderHandler
    {
        Task<Result<GridDocumentDto>> CreateVacationSchedule(CreateVacationScheduleCommand command);
        Task<Result<GridDocumentDto>> CreateEmployeeProjectGroupSchedule(CreateEmployeeProjectGroupScheduleCommand command);
        Task<Result<GridDocumentDto>> CreateEmployeeProjectSchedule(CreateEmployeeProjectScheduleCommand command);
    }
}
