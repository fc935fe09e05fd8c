/*
 * Builds printable year-calendar grids: one for the whole company and one for a single employee's
 * vacations. Both public methods follow the same path. They validate the input, read that year's
 * schedule data, read the schedule item list used as the legend, render the calendar matrix,
 * append the legend, and wrap the matrix DTO with a print template key and a title. Reader
 * failures are passed through unchanged, and a null matrix becomes a process failure. Exceptions
 * inside the try blocks are logged and turned into a generic exception error.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Common.Scheduling.Readers;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Common.Scheduling.Builders;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.CalendarBuilder
{
    /// <summary>
    /// Input for GetYearCalendar; Year must be 2024 or later.
    /// </summary>
    public record RenderYearCalendarCommand(int Year);
    /// <summary>
    /// Input for GetEmployeeCalendar; EmployeeId must be non-empty and match an existing employee
    /// row.
    /// </summary>
    public record RenderEmployeeCalendarCommand(int Year, Guid EmployeeId);

    public class CalendarBuilderHandler : ICalendarBuilderHandler
    {
        private readonly ApplicationDbContext _dbContext;
        private readonly IApplicationSettingsContext _appContext;
        private readonly IVacationScheduleReader _vacationScheduleReader;
        private readonly IBaseScheduleReader _baseScheduleReader;
        private readonly ICalendarMatrixBuilder _calendarBuilder;
        private readonly ILegendaMatrixBuilder _legendaBuilder;
        private readonly ILogger<ICalendarBuilderHandler> _logger;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CalendarBuilderHandler(ApplicationDbContext dbContext, 
            IApplicationSettingsContext appContext,
            IBaseScheduleReader baseScheduleReader, 
            IVacationScheduleReader vacationScheduleReader, 
            ICalendarMatrixBuilder calendarBuilder, 
            ILegendaMatrixBuilder legendaBuilder, 
            ILogger<ICalendarBuilderHandler> logger)
        {
            _dbContext = dbContext;
            _appContext = appContext;
            _baseScheduleReader = baseScheduleReader;
            _vacationScheduleReader = vacationScheduleReader;
            _calendarBuilder = calendarBuilder;
            _legendaBuilder = legendaBuilder;
            _logger = logger;
        }

        /// <summary>
        /// Get calendar with scheduling information for company
        /// </summary>
        /// <param name="command">Command with properties</param>
        /// <returns>Result with matrix</returns>
        public async Task<Result<GridDocumentDto>> GetYearCalendar(RenderYearCalendarCommand command)
        {
            // Years before 2024 are rejected before any reader is called. There is no upper bound
            // here, so a year such as 10000 passes this check, makes the DateOnly constructor
            // below throw, and the catch turns that into ExceptionDetected.
            if (command.Year < 2024)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.CalendarBuilder.Year.Invalid"));
            }
            try
            {
                // The range runs from the first to the last day of the requested year, e.g.
                // 2025-01-01 to 2025-12-31.
                var startDate = new DateOnly(command.Year, 1, 1);
                var endDate = new DateOnly(command.Year, 12, 31);
                var scheduleDataResult = await _baseScheduleReader.GetYearSchedule(startDate, endDate);
                if (!scheduleDataResult.IsSuccess)
                {
                    // Reader errors are returned as they are, so callers see the reader's own
                    // error messages.
                    return Result.Fail(scheduleDataResult.Errors);
                }

                // The company calendar lists the year items in its legend.
                var scheduleItemDtosResult = await _baseScheduleReader.GetScheduleItemsList(Shared.General.Enumerations.ScheduleItemsType.Year, null);
                if (!scheduleItemDtosResult.IsSuccess)
                {
                    return Result.Fail(scheduleItemDtosResult.Errors);
                }

                // The renderer gets the year separately from the schedule data. A null result is
                // reported as a rendering failure instead of throwing.
                var calendarMatrix = _calendarBuilder.RenderCalendar(command.Year, scheduleDataResult.Value);
                if (calendarMatrix == null)
                {
                    return Result.Fail(ApplicationError.ProcessFailure("ScheduleLogic.RenderingFailure"));
                }

                // AddLegenda receives the matrix by reference, and its return value replaces the
                // local matrix, which GetDto later turns into the document payload.
                calendarMatrix = _legendaBuilder.AddLegenda(ref calendarMatrix, 5, scheduleItemDtosResult.Value);

                // The title is the configured company name, and the template key selects the
                // company print layout.
                return Result.Ok(new GridDocumentDto(
                    "TemplatePrint.Company.Calendar",
                    string.Empty,
                    _appContext.Settings.Company.Name,
                    null, calendarMatrix.GetDto()));
            }
            catch (Exception ex)
            {
                // Any exception after validation, including from the readers, builders or settings
                // access, is logged here and replaced by a generic error.
                _logger.LogError(ex, "Exception detected while making year calendar");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Get calendar with scheduling information for employee
        /// </summary>
        /// <param name="command">Command with properties.</param>
        /// <returns>Result with matrix</returns>
        public async Task<Result<GridDocumentDto>> GetEmployeeCalendar(RenderEmployeeCalendarCommand command)
        {
            // Validation runs in a fixed order: year, then empty id, then a database existence
            // check. The first rule that fails decides the returned error.
            if (command.Year < 2024)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.CalendarBuilder.Year.Invalid"));
            }

            if (command.EmployeeId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.CalendarBuilder.EmployeeId.Missing"));
            }

            // This query sits outside the try block, so a database exception here propagates to
            // the caller instead of being logged and converted.
            if (!await _dbContext.Employees.AnyAsync(p => p.Id == command.EmployeeId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.CalendarBuilder.EmployeeId.Invalid"));
            }

            try
            {
                var startDate = new DateOnly(command.Year, 1, 1);
                var endDate = new DateOnly(command.Year, 12, 31);
                // The employee row is loaded here to build the display text used as the document
                // title.
                var selectedEmployee = await _dbContext.Employees.Where(p => p.Id == command.EmployeeId).FirstOrDefaultAsync();
                var employeeDto = EmployeeProjections.ToDto(selectedEmployee);
                // Only this employee's vacation schedule for the year is read, not the
                // company-wide schedule used by GetYearCalendar.
                var scheduleDataResult = await _vacationScheduleReader.GetVacationSchedulePerEmployee(command.EmployeeId, startDate, endDate, null);
                if (!scheduleDataResult.IsSuccess)
                {
                    return Result.Fail(scheduleDataResult.Errors);
                }

                // The employee calendar lists year and vacation items in its legend, unlike the company
                // calendar.
                var scheduleItemDtosResult = await _baseScheduleReader.GetScheduleItemsList(Shared.General.Enumerations.ScheduleItemsType.Vacation, null);
                if (!scheduleItemDtosResult.IsSuccess)
                {
                    return Result.Fail(scheduleItemDtosResult.Errors);
                }

                var calendarMatrix = _calendarBuilder.RenderCalendar(command.Year, scheduleDataResult.Value);
                if (calendarMatrix == null)
                {
                    return Result.Fail(ApplicationError.ProcessFailure("ScheduleLogic.RenderingFailure"));
                }

                calendarMatrix = _legendaBuilder.AddLegenda(ref calendarMatrix, 5, scheduleItemDtosResult.Value);

                // Same structure as the company document, but titled with the employee's display
                // text and using the employee vacation template key.
                return Result.Ok(new GridDocumentDto(
                    "TemplatePrint.EmployeeVacation.Calendar",
                    string.Empty,
                     employeeDto.DisplayText,
                    null, calendarMatrix.GetDto()));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while making employee calendar");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }
    }
}
