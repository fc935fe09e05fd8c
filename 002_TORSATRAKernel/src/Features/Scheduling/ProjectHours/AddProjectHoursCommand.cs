/*
 * Carries the department, project, period and hour count for adding project hours.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours
{
    public record AddProjectHoursCommand(Guid DepartmentId, Guid ProjectId, Guid PeriodId, int Hours);
}
