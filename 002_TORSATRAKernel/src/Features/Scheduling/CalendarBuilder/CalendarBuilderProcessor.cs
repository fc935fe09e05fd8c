/*
 * Guards the two calendar rendering requests with the VacationSchedule view right, then delegates
 * to the calendar handler and returns its Result unchanged. Each method checks the right first,
 * logs the command at debug level, awaits the handler and logs the first error message if the
 * handler fails. A caller without the right gets a failed Result keyed Common.RightsConflict, and
 * the handler is not called.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.CalendarBuilder;

public class CalendarBuilderProcessor : ICalendarBuilderProcessor
{
    private readonly ICalendarBuilderHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<ICalendarBuilderProcessor> _logger;

    public CalendarBuilderProcessor(
        ICalendarBuilderHandler handler,
        IUserRightChecker rightChecker,
        IAuditLogger auditLogger,
        ILogger<ICalendarBuilderProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    /// <summary>
    /// Renders the employee calendar grid for the command. The rights check runs before logging, so
    /// a denied call leaves no debug entry.
    /// </summary>
    public async Task<Result<GridDocumentDto>> GetEmployeeCalendar(
        RenderEmployeeCalendarCommand command, IUserContext userContext, CancellationToken ct)
    {
        // Verify user rights
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.VacationSchedule, UserRightFlags.View))
        {
            return Result.Fail("Common.RightsConflict");
        }

        // Log execution
        _logger.LogDebug("Executing GetEmployeeCalendar({0})", command);

        // Execute command
        var result = await _handler.GetEmployeeCalendar(command);

        // Log error
        if (result.IsFailed)
        {
            // A failed FluentResults Result always holds at least one error, so index 0 exists.
            // Only that first message is logged.
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }

        // Return result
        return result;
    }


    /// <summary>
    /// Follows the same flow as GetEmployeeCalendar and is guarded by the same right, but passes
    /// the year calendar command to the handler.
    /// </summary>
    public async Task<Result<GridDocumentDto>> GetYearCalendar(
        RenderYearCalendarCommand command, IUserContext userContext, CancellationToken ct)
    {
        // Verify user rights
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.VacationSchedule, UserRightFlags.View))
        {
            return Result.Fail("Common.RightsConflict");
        }

        // Log execution
        _logger.LogDebug("Executing GetYearCalendar({0})", command);

        // Execute command
        var result = await _handler.GetYearCalendar(command);

        // Log error
        if (result.IsFailed)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }

        // Return result
        return result;
    }
}
