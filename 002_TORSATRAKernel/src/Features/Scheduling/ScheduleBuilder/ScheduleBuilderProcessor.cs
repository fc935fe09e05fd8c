/*
 * Guards three schedule-building operations with user-right checks and hands them to the injected
 * handler. Each method first asks the right checker for the Edit flag on one right. The two
 * employee-project methods use the employee-project schedule right, and the vacation method uses
 * the vacation schedule right. A missing right returns a failed result at once. Otherwise the
 * method logs the command, awaits the matching handler call and returns that result unchanged,
 * logging its first error if it failed.
 */
#region Dependencies.Usings

using TORSATRA.Kernel.Context;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

using Microsoft.Extensions.Logging;

#endregion

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleBuilder;

/// <inheritdoc cref="IScheduleBuilderProcessor"/>
public class ScheduleBuilderProcessor : IScheduleBuilderProcessor
{
    /// <summary>
    /// The constructor assigns each dependency as passed, with no null check, so a null one only
    /// fails when it is first used.
    /// </summary>
    private readonly IScheduleBuilderHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IScheduleBuilderProcessor> _logger;

    /// <summary> . </summary>
    public ScheduleBuilderProcessor(IScheduleBuilderHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IScheduleBuilderProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    #region Features

    /// <inheritdoc cref="ScheduleBuilderProcessor"/>
    public async Task<Result<GridDocumentDto>> CreateEmployeeProjectGroupSchedule(CreateEmployeeProjectGroupScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {
        // 1. Authorization
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Edit))
        {
            // The handler is never called on this path, so nothing is built without the Edit
            // right.
            return Result.Fail($"Common.RightsConflict");
        }

        // 2. Execution
        _logger.LogDebug("Executing CreateEmployeeProjectGroupSchedule({0})", command);
        // Whatever the handler returns, success or failure, becomes this method's result.
        var result = await _handler.CreateEmployeeProjectGroupSchedule(command);

        // Only the first error message is logged, even when the result carries several errors.
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }

    /// <inheritdoc cref="ScheduleBuilderProcessor"/>
    public async Task<Result<GridDocumentDto>> CreateEmployeeProjectSchedule(CreateEmployeeProjectScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {
        // 1. Authorization
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Edit))
        {
            // This uses the same right as the group variant, so one Edit grant allows both
            // employee-project operations.
            return Result.Fail($"Common.RightsConflict");
        }

        // 2. Execution
        _logger.LogDebug("Executing CreateEmployeeProjectSchedule({0})", command);
        var result = await _handler.CreateEmployeeProjectSchedule(command);

        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }

    /// <inheritdoc cref="ScheduleBuilderProcessor"/>
    public async Task<Result<GridDocumentDto>> CreateVacationSchedule(CreateVacationScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {
        // 1. Authorization
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.VacationSchedule, UserRightFlags.Edit))
        {
            // This check uses the separate vacation right, so employee-project rights alone do not
            // permit it.
            return Result.Fail($"Common.RightsConflict");
        }

        // 2. Execution
        _logger.LogDebug("Executing CreateVacationSchedule({0})", command);
        var result = await _handler.CreateVacationSchedule(command);

        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        // The result is passed through as the handler produced it.
        return result;
    }

    #endregion
}
