/*
 * Contract for reading projects per schedule group and pre-calculated project hours grouped by
 * calculation period.
 */
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Projects;
using FluentResults;

namespace TORSATRA.Kernel.Common.Scheduling.Readers;

public interface IProjectScheduleReader
{
    Task<Result<List<ProjectDto>>> GetScheduleGroupProjects(Guid scheduleGroupId);

    /// <summary>
    /// Keyed by Guid, matching the projects argument of
    /// IScheduleMatrixBuilder.MakeEmployeeProjectSchedule.
    /// </summary>
    Task<Result<Dictionary<Guid, List<ProjectDto>>>> GetScheduleGroupProjectsByDepartment(Guid departmentId);

    /// <summary>
    /// Mirrors the next method. Here hours for one project are split by DepartmentDto under each
    /// CalculationPeriodDto, while the next splits one department's hours by ProjectDto.
    /// </summary>
    Task<Result<Dictionary<CalculationPeriodDto, Dictionary<DepartmentDto, int>>>> GetPreCalculatedProjectHoursPerProject(Guid projectId);

    Task<Result<Dictionary<CalculationPeriodDto, Dictionary<ProjectDto, int>>>> GetPreCalculatedProjectHoursPerDepartment(Guid departmentId);
}
