/*
 * Immutable records carrying Guid key pairs: schedule group with project, or branch with
 * department.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;

public record AddScheduleGroupProjectCommand(Guid ScheduleGroupId, Guid ProjectId);

public record RemoveScheduleGroupProjectCommand(Guid ScheduleGroupId, Guid ProjectId);

public record GetAvailibleProjectsCommand(Guid BranchId, Guid DepartmentId);
