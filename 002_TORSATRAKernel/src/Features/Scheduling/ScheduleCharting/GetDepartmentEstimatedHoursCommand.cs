/*
 * Immutable request record carrying a department id, a year, a start week, a week count and a
 * TimeLineOverview scale.
 */
using System;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleCharting;

public record GetDepartmentEstimatedHoursCommand(
    Guid DepartmentId,
    int Year,
    int StartWeek,
    int Weeks,
    TimeLineOverview TimeScale);
