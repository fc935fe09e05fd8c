#region Dependencies.Usings

using TORSATRA.Shared.Features.Scheduling.Contracts;

using FluentResults;

#endregion

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;

#region Contract

/// <summary> . </summary>
public record GetOfflineEmployeesCommand(Guid? DepartmentId, DateOnly Date);

#endregion
