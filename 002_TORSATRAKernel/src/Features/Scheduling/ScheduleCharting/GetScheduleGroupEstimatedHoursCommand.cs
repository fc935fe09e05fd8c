/*
 * Has the same fields as the department request, but identifies a schedule group by its id
 * instead.
 */
using System;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleCharting;

public record GetScheduleGroupEstimatedHoursCommand(
    Guid ScheduleGroupId,
    int Year,
    int StartWeek,
    int Weeks,
    TimeLineOverview TimeScale);
