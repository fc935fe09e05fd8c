/*
 * Builds three printable schedule grids: a vacation schedule for a department, a project schedule
 * for one schedule group, and a project schedule for every group in a department. Each is returned
 * as a GridDocumentDto that pairs a calendar header matrix with a contents matrix. Every public
 * method follows the same path. It validates the command, turns week and year into a start and end
 * date using the culture's week format, and loads the not-available item when an operational
 * document is requested. It then fetches data through the readers, renders matrices with the
 * matrix builder and optionally appends a legend. Reader failures are passed on as Result errors,
 * a null matrix becomes a process failure, and an exception inside the try block is logged and
 * becomes a generic exception error.
 */
using TORSATRA.Kernel.Common.Scheduling;
using TORSATRA.Kernel.DataObjects;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Kernel.Common.Scheduling.Builders;
using TORSATRA.Kernel.Common.Scheduling.Readers;
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.Helpers;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleBuilder;

/// <summary>
/// Keeps no per-call state beyond the injected services, so the three methods can be called in any
/// order.
/// </summary>
public class ScheduleBuilderHandler : IScheduleBuilderHandler
{
    /// <summary>
    /// Used directly for the existence checks, the department and schedule group lookups, and
    /// loading the operational item.
    /// </summary>
    private readonly ApplicationDbContext _dbContext;
    /// <summary>
    /// Supplies the culture's week format for date and calendar calculation and the company name
    /// printed in each document header.
    /// </summary>
    private readonly IApplicationSettingsContext _appContext;

    /// <summary>
    /// Provides the list of schedule items that feeds the legend.
    /// </summary>
    private readonly IBaseScheduleReader _baseScheduleReader;
    private readonly IEmployeeScheduleReader _employeeScheduleReader;
    private readonly IVacationScheduleReader _vacationScheduleReader;
    private readonly IProjectScheduleReader _projectScheduleReader;

    /// <summary>
    /// Renders both the contents matrix and the calendar header matrix for each document type.
    /// </summary>
    private readonly IScheduleMatrixBuilder _scheduleLogicMatrixBuilder;
    /// <summary>
    /// Appends a legend to an already rendered contents matrix.
    /// </summary>
    private readonly ILegendaMatrixBuilder _legendaMatrixBuilder;

    private readonly ILogger<IScheduleBuilderHandler> _logger;

    public ScheduleBuilderHandler(ApplicationDbContext dbContext, IApplicationSettingsContext appContext,
                                  IVacationScheduleReader vacationScheduleReader, IBaseScheduleReader baseScheduleReader, IEmployeeScheduleReader employeeScheduleReader, IProjectScheduleReader projectScheduleReader,
                                  IScheduleMatrixBuilder scheduleLogicMatrixBuilder, ILegendaMatrixBuilder legendaMatrixBuilder,
                                  ILogger<IScheduleBuilderHandler> logger)
    {
        _dbContext = dbContext;
        _appContext = appContext;

        _vacationScheduleReader = vacationScheduleReader;
        _baseScheduleReader = baseScheduleReader;
        _employeeScheduleReader = employeeScheduleReader;
        _projectScheduleReader = projectScheduleReader;

        _scheduleLogicMatrixBuilder = scheduleLogicMatrixBuilder;
        _legendaMatrixBuilder = legendaMatrixBuilder;

        _logger = logger;
    }

    /// <summary>
    /// Renders the vacation schedule of one department for command.Weeks weeks, starting at the
    /// given week and year.
    /// </summary>
    public async Task<Result<GridDocumentDto>> CreateVacationSchedule(CreateVacationScheduleCommand command)
    {
        // The year must be 2024 or later.
        if (command.Year < 2024)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.Year.Invalid"));

        // The start week must be 1 to 52, so week 53 is rejected even in a year that has one.
        if (command.Week < 1 || command.Week > 52)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.Week.Invalid"));

        // Only the upper bound of the range is checked here; the value goes straight into AddWeeks
        // and MakeCalendar.
        if (command.Weeks > 53)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.WeekRange.Invalid"));

        // An empty id and an unknown id are checked separately so that each reports its own error
        // key.
        if (command.DepartmentId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.DepartmentId.Missing"));

        // This check runs outside the try block, so a database exception here propagates to the
        // caller instead of becoming an ExceptionDetected result.
        if (!await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId))
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.DepartmentId.Invalid"));

        try
        {
            // The start date depends on the configured week format, so the same week and year can
            // map to different dates under different cultures.
            DateOnly startDate = DateOnlyHelper.WeekAndYearToDate(_appContext.Settings.Culture.WeekFormat, command.Week, command.Year);
            DateOnly endDate = DateOnlyHelper.AddWeeks(startDate, command.Weeks);

            // The department and its branch are loaded only for the header text; if nothing is
            // found, the department name is left empty and the build still succeeds.
            DepartmentDto? department = await _dbContext.Departments
                .AsNoTracking()
                .Include(link => link.Branch)
                .Where(b => b.Id == command.DepartmentId)
                .DepartmentToDto()
                .FirstOrDefaultAsync();
            // Stays null unless an operational document is requested; otherwise it holds the item
            // with the not-available id. The same value is passed to the data reader and to the
            // item list.
            ScheduleItemDto? operationalItem = null; 

            if (command.OperationalDocument)
                operationalItem = await _dbContext.VacationScheduleItems
                    .AsNoTracking()
                    .Where(b => b.Id == GuidConstants.NotAvailibleGuid)
                    .ScheduleItemToDto()
                    .FirstOrDefaultAsync();

            // The returned data is keyed by employee, then by date, and holds one schedule item
            // per day.
            Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>> scheduleDataResult = await _vacationScheduleReader.GetVacationSchedulePerDepartment(command.DepartmentId, startDate, endDate, operationalItem);
            if (!scheduleDataResult.IsSuccess)
                return Result.Fail(scheduleDataResult.Errors);

            // The contents matrix is rendered before the calendar, so a rendering failure here
            // returns before the item list is read.
            GridMatrix? vacationContentsMatrix = _scheduleLogicMatrixBuilder.MakeVacationSchedule(scheduleDataResult.Value, startDate, endDate);
            if (vacationContentsMatrix is null)
                return Result.Fail(ApplicationError.ProcessFailure("ScheduleLogic.RenderingFailure"));

            // The item list is fetched even when no legend is requested, so a failure here fails
            // the whole document.
            Result<List<ScheduleItemDto>> scheduleItemsResult = await _baseScheduleReader.GetScheduleItemsList(ScheduleItemsType.Vacation, operationalItem);
            if (!scheduleItemsResult.IsSuccess)
                return Result.Fail(scheduleItemsResult.Errors);

            // The vacation document renders the calendar in Vacation mode, while both project
            // documents use EmployeeProject mode.
            GridMatrix? calendarMatrix = _scheduleLogicMatrixBuilder.MakeCalendar(_appContext.Settings.Culture.WeekFormat, ScheduleRenderMethod.Vacation, startDate, command.Weeks);
            if (calendarMatrix is null)
                return Result.Fail(ApplicationError.ProcessFailure("ScheduleLogic.Calendar.RenderingFailure"));

            // AddLegenda takes the matrix by ref and its return value is also assigned back. The
            // vacation document passes 1 here, while both project documents pass 2.
            if (command.IncludeLegenda)
                vacationContentsMatrix = _legendaMatrixBuilder.AddLegenda(ref vacationContentsMatrix, 1, scheduleItemsResult.Value);

            // The title is a fixed dotted string passed through unchanged to the DTO.
            string title = "TemplatePrint.Vacation.Schedule.Title";
            string companyName = _appContext.Settings.Company.Name;
            string departmentName = department is null ? "" : department.FullDisplayText;

            return Result.Ok(new GridDocumentDto(title, companyName, departmentName, calendarMatrix.GetDto(), vacationContentsMatrix.GetDto()));

        }
        catch (Exception ex)
        {
            // The exception detail is logged, but the caller receives only the generic
            // ExceptionDetected error.
            _logger.LogError(ex, $"Exception detected while executing {nameof(CreateVacationSchedule)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Renders the project schedule of one schedule group; the validation matches the vacation
    /// schedule except that the target is a schedule group.
    /// </summary>
    public async Task<Result<GridDocumentDto>> CreateEmployeeProjectGroupSchedule(CreateEmployeeProjectGroupScheduleCommand command)
    {
        if (command.Year < 2024)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.Year.Invalid"));

        if (command.Week < 1 || command.Week > 52)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.Week.Invalid"));

        if (command.Weeks > 53)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.WeekRange.Invalid"));

        if (command.ScheduleGroupId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.ScheduleGroupId.Missing"));

        // The existence check matches on id alone, while the load below also requires the group to
        // be active.
        if (!await _dbContext.ScheduleGroups.AnyAsync(p => p.Id == command.ScheduleGroupId))
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.ScheduleGroupId.Invalid"));

        try
        {
            DateOnly startDate = DateOnlyHelper.WeekAndYearToDate(_appContext.Settings.Culture.WeekFormat, command.Week, command.Year);
            DateOnly endDate = DateOnlyHelper.AddWeeks(startDate, command.Weeks);

            // The group is loaded as a DTO and later passed to the matrix builder with the
            // null-forgiving operator.
            ScheduleGroupDto? scheduleGroup = await _dbContext.ScheduleGroups.Where(c => c.Id == command.ScheduleGroupId && c.IsActive).ScheduleGroupToDto().FirstOrDefaultAsync();

            // The department for the header comes from the group's DepartmentId rather than from
            // the command.
            DepartmentDto? department = await _dbContext.Departments.AsNoTracking().Include(link => link.Branch).Where(b => b.Id == scheduleGroup!.DepartmentId).DepartmentToDto().FirstOrDefaultAsync();

            ScheduleItemDto? operationalItem = null;
            if (command.OperationalDocument)
                operationalItem = await _dbContext.VacationScheduleItems
                    .AsNoTracking()
                    .Where(b => b.Id == GuidConstants.NotAvailibleGuid)
                    .ScheduleItemToDto()
                    .FirstOrDefaultAsync();

            // The data is per employee of the group, then per date, and uses the same
            // operational-item handling as the vacation schedule.
            Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>> scheduleDataResult = await _employeeScheduleReader.GetEmployeeSchedulePerGroup(command.ScheduleGroupId, startDate, endDate, operationalItem);
            if (!scheduleDataResult.IsSuccess)
                return Result.Fail(scheduleDataResult.Errors);

            // The group's projects are passed to the matrix builder together with the schedule
            // data.
            Result<List<ProjectDto>> projects = await _projectScheduleReader.GetScheduleGroupProjects(command.ScheduleGroupId);
            if (!projects.IsSuccess)
                return Result.Fail(projects.Errors);

            // Occupation counts only the Project items in the schedule data, so days marked
            // not-available by the operational item are not included in the counts.
            Dictionary<DateOnly, int> dayOccupation = ScheduleDataParser.GetDayOccupation(scheduleDataResult.Value);

            // The item type is EmployeeProject, so the legend lists project items instead of
            // vacation items.
            Result<List<ScheduleItemDto>> scheduleItemsResult = await _baseScheduleReader.GetScheduleItemsList(ScheduleItemsType.EmployeeProject, operationalItem);
            if (!scheduleItemsResult.IsSuccess)
                return Result.Fail(scheduleItemsResult.Errors);

            // Receives the group, the per-employee data, the projects, the per-day counts and the
            // date range to build the contents grid.
            GridMatrix? scheduleContentsMatrix = _scheduleLogicMatrixBuilder.MakeEmployeeProjectGroupSchedule(scheduleGroup!, scheduleDataResult.Value, projects.Value, dayOccupation, startDate, endDate);
            if (scheduleContentsMatrix is null)
                return Result.Fail(ApplicationError.ProcessFailure("ScheduleLogic.RenderingFailure"));

            GridMatrix? calendarMatrix = _scheduleLogicMatrixBuilder.MakeCalendar(_appContext.Settings.Culture.WeekFormat, ScheduleRenderMethod.EmployeeProject, startDate, command.Weeks);
            if (calendarMatrix is null)
                return Result.Fail(ApplicationError.ProcessFailure("ScheduleLogic.Calendar.RenderingFailure"));

            if (command.IncludeLegenda)
                scheduleContentsMatrix = _legendaMatrixBuilder.AddLegenda(ref scheduleContentsMatrix, 2, scheduleItemsResult.Value);

            string title = "TemplatePrint.EmployeeProjectGroup.Title";
            string companyName = _appContext.Settings.Company.Name;
            string departmentName = department is null ? "" : department.FullDisplayText;

            return Result.Ok(new GridDocumentDto(title, companyName, departmentName, calendarMatrix.GetDto(), scheduleContentsMatrix.GetDto()));

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(CreateEmployeeProjectGroupSchedule)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Renders a project schedule for a whole department, grouped by schedule group, with optional
    /// occupation rows and a choice of which employees to include.
    /// </summary>
    public async Task<Result<GridDocumentDto>> CreateEmployeeProjectSchedule(CreateEmployeeProjectScheduleCommand command)
    {
        if (command.Year < 2024)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.Year.Invalid"));

        if (command.Week < 1 || command.Week > 52)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.Week.Invalid"));

        if (command.Weeks > 53)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.WeekRange.Invalid"));

        if (command.DepartmentId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.DepartmentId.Missing"));

        if (!await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId))
            return Result.Fail(ApplicationError.ValidationError("ScheduleLogic.DepartmentId.Invalid"));

        try
        {
            DateOnly startDate = DateOnlyHelper.WeekAndYearToDate(_appContext.Settings.Culture.WeekFormat, command.Week, command.Year);
            DateOnly endDate = DateOnlyHelper.AddWeeks(startDate, command.Weeks);

            DepartmentDto? department = await _dbContext.Departments.AsNoTracking().Include(link => link.Branch).Where(b => b.Id == command.DepartmentId).DepartmentToDto().FirstOrDefaultAsync();

            ScheduleItemDto? operationalItem = null;
            if (command.OperationalDocument)
                operationalItem = await _dbContext.VacationScheduleItems
                    .AsNoTracking()
                    .Where(b => b.Id == GuidConstants.NotAvailibleGuid)
                    .ScheduleItemToDto()
                    .FirstOrDefaultAsync();

            // The item list is read before the schedule data, so a failure here returns before any
            // schedule reader is called.
            Result<List<ScheduleItemDto>> scheduleItemsResult = await _baseScheduleReader.GetScheduleItemsList(ScheduleItemsType.EmployeeProject, operationalItem);
            if (!scheduleItemsResult.IsSuccess)
                return Result.Fail(scheduleItemsResult.Errors);

            // Starts empty and is replaced by the result of whichever reader FilterEmployees
            // selects below.
            Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>> scheduleData = [];

            // True calls GetEmployeeSchedulePerDepartment and false calls
            // GetAllEmployeesSchedulePerDepartment. Both return data keyed by schedule group, then
            // employee, then date, so the code after the branch is shared.
            if (command.FilterEmployees)
            {
                Result<Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> scheduleDataResult =
                   await _employeeScheduleReader.GetEmployeeSchedulePerDepartment(command.DepartmentId, startDate, endDate, operationalItem);

                if (!scheduleDataResult.IsSuccess)
                    return Result.Fail(scheduleDataResult.Errors);

                scheduleData = scheduleDataResult.Value;
            }
            else
            {
                Result<Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> scheduleDataResult =
                  await _employeeScheduleReader.GetAllEmployeesSchedulePerDepartment(command.DepartmentId, startDate, endDate, operationalItem);

                if (!scheduleDataResult.IsSuccess)
                    return Result.Fail(scheduleDataResult.Errors);

                scheduleData = scheduleDataResult.Value;
            }

            // Stays empty unless occupation data is requested, so the matrix builder always
            // receives a non-null dictionary.
            Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>> occupationData = [];
            if (command.IncludeOccupationData)
            {
                // Occupation is read per employee and date for the whole department, separately
                // from the grouped schedule data.
                Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>> occupationDataResult = await _employeeScheduleReader.GetEmployeeOccupationPerDepartment(command.DepartmentId, startDate, endDate, operationalItem);
                if (!occupationDataResult.IsSuccess)
                    return Result.Fail(occupationDataResult.Errors);

                occupationData = occupationDataResult.Value;
            }

            // Projects come back as lists keyed by Guid, one lookup for the whole department
            // instead of one call per group.
            Result<Dictionary<Guid, List<ProjectDto>>> projects = await _projectScheduleReader.GetScheduleGroupProjectsByDepartment(command.DepartmentId);
            if (!projects.IsSuccess)
                return Result.Fail(projects.Errors);

            // This overload takes the grouped data and returns per-day counts keyed by Guid, one
            // set for each key in scheduleData.
            Dictionary<Guid, Dictionary<DateOnly, int>> dayOccupation = ScheduleDataParser.GetDayOccupation(scheduleData);

            // The grouped data, projects, per-day counts and occupation rows are combined into one
            // contents grid for the whole department.
            GridMatrix? scheduleContentsMatrix = _scheduleLogicMatrixBuilder.MakeEmployeeProjectSchedule(scheduleData, projects.Value, dayOccupation, occupationData, startDate, endDate);
            if (scheduleContentsMatrix is null)
                return Result.Fail(ApplicationError.ProcessFailure("ScheduleLogic.RenderingFailure"));

            GridMatrix? calendarMatrix = _scheduleLogicMatrixBuilder.MakeCalendar(_appContext.Settings.Culture.WeekFormat, ScheduleRenderMethod.EmployeeProject, startDate, command.Weeks);
            if (calendarMatrix is null)
                return Result.Fail(ApplicationError.ProcessFailure("ScheduleLogic.Calendar.RenderingFailure"));

            // Uses the same second argument, 2, as the group schedule, because both render in
            // EmployeeProject mode.
            if (command.IncludeLegenda)
                scheduleContentsMatrix = _legendaMatrixBuilder.AddLegenda(ref scheduleContentsMatrix, 2, scheduleItemsResult.Value);

            // Each document type uses its own title string; this one differs from the group
            // schedule's title.
            string title = "TemplatePrint.EmployeeProject.Title";
            string companyName = _appContext.Settings.Company.Name;
            string departmentName = department is null ? "" : department.FullDisplayText;

            return Result.Ok(new GridDocumentDto(title, companyName, departmentName, calendarMatrix.GetDto(), scheduleContentsMatrix.GetDto()));

        }
        catch (Exception ex)
        {
            // The log message names this method, so logged exceptions can be traced to the
            // document that failed.
            _logger.LogError(ex, $"Exception detected while executing {nameof(CreateEmployeeProjectSchedule)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
