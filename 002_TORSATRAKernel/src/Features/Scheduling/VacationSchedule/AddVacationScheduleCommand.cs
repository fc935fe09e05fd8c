/*
 * Immutable request record carrying a date, an employee id and a schedule type id.
 */
using TORSATRA.Shared.General.Enumerations;
using FluentResults;
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule;

public record AddVacationScheduleCommand(DateOnly Timestamp, Guid EmployeeId, Guid ScheduleTypeId);
