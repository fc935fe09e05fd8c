/*
 * Contract for rendering schedule data into GridMatrix grids: a plain calendar, a vacation
 * schedule, and employee-by-project schedules for either one schedule group or many.
 */
using TORSATRA.Kernel.DataObjects;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Common.Scheduling.Builders;

public interface IScheduleMatrixBuilder
{
    /// <summary>
    /// The only member that takes a start date and a week count instead of an end date, with layout
    /// chosen by WeekDefinition and ScheduleRenderMethod.
    /// </summary>
    GridMatrix MakeCalendar(
        WeekDefinition weekDefinition,
        ScheduleRenderMethod renderMethod,
        DateOnly startDate,
        int weeks);

    GridMatrix MakeVacationSchedule(
        Dictionary<EmployeeDto,
        Dictionary<DateOnly, ScheduleItemDto>> dataset,
        DateOnly startDate,
        DateOnly endDate);

    /// <summary>
    /// Single-group form: dataset maps each employee to date-keyed items, projectList holds the
    /// group's projects, and dayOccupation gives one int per date.
    /// </summary>
    GridMatrix MakeEmployeeProjectGroupSchedule(
        ScheduleGroupDto scheduleGroup,
        Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>> dataset,
        List<ProjectDto> projectList,
        Dictionary<DateOnly, int> dayOccupation,
        DateOnly startDate,
        DateOnly endDate);

    /// <summary>
    /// Multi-group form: dataset, projects and dayOccupation move one level up, keyed by
    /// ScheduleGroupDto or Guid. occupationData adds a further employee-by-date map alongside them.
    /// </summary>
    GridMatrix MakeEmployeeProjectSchedule(
        Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>> dataset,
        Dictionary<Guid, List<ProjectDto>> projects,
        Dictionary<Guid, Dictionary<DateOnly, int>> dayOccupation,
        Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>> occupationData,
        DateOnly startDate,
        DateOnly endDate);
}
