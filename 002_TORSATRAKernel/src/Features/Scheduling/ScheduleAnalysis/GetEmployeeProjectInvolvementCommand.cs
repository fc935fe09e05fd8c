#region Dependencies.Usings

using FluentResults;

#endregion

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;

/// <summary> . </summary>
public record GetEmployeeProjectInvolvementCommand(
    Guid EmployeeId,
    DateOnly FromDate,
    DateOnly TillDate);

#region DTOs

/// <summary> . </summary>
public record EmployeeProjectInvolvementDto(ScheduleGroups.ScheduleGroupDto Group, int Days, int Hours);

#endregion
