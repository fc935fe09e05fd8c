#region Dependencies.Usings

using FluentResults;

#endregion

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;

/// <summary> . </summary>
public record GetInvolvedEmployeesByProjectCommand(
    Guid ProjectId,
    DateOnly FromDate,
    DateOnly TillDate);

#region DTOs

/// <summary> . </summary>
public record ProjectInvolvementDto(
    Features.Basic.Employees.EmployeeDto Employee,
    int Days,
    int Hours);

#endregion
