/*
 * Answers scheduling questions by calling one of three injected readers and then filtering or
 * summarizing the reader's result. Every public method has the same shape: it calls a reader,
 * passes that reader's errors through unchanged on failure, shapes the value on success, and turns
 * any thrown exception into a logged generic failure. The handler keeps no mutable state of its
 * own, so its methods have no required call order.
 */
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Kernel.Common.Scheduling.Readers;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;

public class ScheduleAnalysisHandler : IScheduleAnalysisHandler
{
    private readonly IEmployeeScheduleReader _employeeScheduleReader;
    private readonly IVacationScheduleReader _vacationScheduleReader;
    private readonly IEstimationHoursReader _estimationHoursReader;
    private readonly ILogger<IScheduleAnalysisHandler> _logger;

    public ScheduleAnalysisHandler(IVacationScheduleReader vacationScheduleReader, IEmployeeScheduleReader employeeScheduleReader, IEstimationHoursReader estimationHoursReader, ILogger<IScheduleAnalysisHandler> logger)
    {
        _vacationScheduleReader = vacationScheduleReader;
        _employeeScheduleReader = employeeScheduleReader;
        _estimationHoursReader = estimationHoursReader;
        _logger = logger;
    }

    public async Task<Result<List<EmployeeDto>>> GetOfflineEmployeesAsync(GetOfflineEmployeesCommand command)
    {
        try
        {
            // Passing the same date as both bounds limits the vacation lookup to that one day.
            var response = await _vacationScheduleReader.GetVacationSchedule(command.Date, command.Date);
            if (!response.IsSuccess)
            {
                return Result.Fail(response.Errors);
            }

            // A null department means every department is included, so no department filter is
            // applied.
            if (command.DepartmentId is null)
            {
                // An employee counts as offline when their vacation collection for the day has at
                // least one entry; employees with empty collections are dropped, and each employee
                // key is returned once.
                return Result.Ok(response.Value.Where(x => x.Value.Count > 0).Select(x => x.Key).ToList());
            }
            return Result.Ok(response.Value.Where(x => x.Key.DepartmentId == command.DepartmentId && x.Value.Count > 0).Select(x => x.Key).ToList());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while executing GetOfflineEmployees");
            // The exception details reach only the log, and the caller receives a generic
            // application error instead of the exception.
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<List<EmployeeDto>>> GetNonScheduledEmployeesAsync(GetNonScheduledEmployeesCommand command)
    {
        try
        {
            // This reads occupation for a single day, as the vacation lookup does.
            var response = await _employeeScheduleReader.GetEmployeeOccupation(command.Date, command.Date);
            if (!response.IsSuccess)
            {
                return Result.Fail(response.Errors);
            }
            if (command.DepartmentId is null)
            {
                // This is the reverse of the offline filter: only employees whose occupation
                // collection is empty are returned as non-scheduled.
                return Result.Ok(response.Value.Where(x => x.Value.Count == 0).Select(x => x.Key).ToList());
            }
            return Result.Ok(response.Value.Where(x => x.Key.DepartmentId == command.DepartmentId && x.Value.Count == 0).Select(x => x.Key).ToList());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while executing GetNonScheduledEmployeesAsync");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<List<EmployeeProjectInvolvementDto>>> GetEmployeeProjectGroupInvolvementAsync(GetEmployeeProjectInvolvementCommand command)
    {
        try
        {
            var response = await _employeeScheduleReader.GetEmployeeInvolvement(command.EmployeeId, command.FromDate, command.TillDate);
            if (!response.IsSuccess)
            {
                return Result.Fail(response.Errors);
            }

            var result = new List<EmployeeProjectInvolvementDto>();
            // Each key in the reader's result becomes one summary row, so the output has as many
            // rows as the reader returned keys.
            foreach (var dataSet in response.Value)
            {
                // The count is the number of inner entries and the hours are their summed Hours.
                // For example, entries of 4 and 3 hours give a count of 2 and 7 hours, and an
                // empty inner collection gives 0 and 0.
                result.Add(new EmployeeProjectInvolvementDto(dataSet.Key, dataSet.Value.Count, dataSet.Value.Sum(x => x.Value.Hours)));
            }
            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while executing GetEmployeeProjectGroupInvolvementAsync");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<List<ProjectInvolvementDto>>> GetInvolvedEmployeeByProject(GetInvolvedEmployeesByProjectCommand command)
    {
        try
        {
            var response = await _employeeScheduleReader.GetProjectInvolvement(command.ProjectId, command.FromDate, command.TillDate);
            if (!response.IsSuccess)
            {
                return Result.Fail(response.Errors);
            }

            var result = new List<ProjectInvolvementDto>();
            foreach (var dataSet in response.Value)
            {
                // This summarizes each key the same way as the employee involvement method, but
                // the lookup is scoped to one project.
                result.Add(new ProjectInvolvementDto(dataSet.Key, dataSet.Value.Count, dataSet.Value.Sum(x => x.Value.Hours)));
            }
            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while executing GetInvolvedEmployeeByProject");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<List<ProjectEstimationVsPlannedDto>>> GetProjectEstimationVsPlanned(GetProjectEstimationVsPlannedCommand command)
    {
        try
        {
            var response = await _estimationHoursReader.GetProjectEvaluation(command.ProjectId, command.DepartmentId);

            if (!response.IsSuccess)
            {
                return Result.Fail(response.Errors);
            }

            // The reader's list is returned as is, with no filtering or reshaping, so the balance
            // values are whatever the estimation reader computed.
            return Result.Ok(response.Value);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while executing GetProjectEstimationVsPlanned");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
