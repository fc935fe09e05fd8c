/*
 * Three immutable request records for chart queries, each holding a department or project id, a
 * year, a first week, a number of weeks and a time scale.
 */
using System;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleCharting
{
    public record GetAvailibleEmployeesChartCommand(Guid DepartmentId, int Year, int StartWeek, int Weeks, TimeLineOverview TimeScale);
    public record GetAvailibleEmployeeHoursChartCommand(Guid DepartmentId, int Year, int StartWeek, int Weeks, TimeLineOverview TimeScale);
    public record GetProjectEstimatedHoursCommand(Guid ProjectId, int Year, int StartWeek, int Weeks, TimeLineOverview TimeScale);
}
