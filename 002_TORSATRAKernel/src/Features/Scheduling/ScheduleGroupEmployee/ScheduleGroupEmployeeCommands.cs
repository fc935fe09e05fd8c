/*
 * Command records that carry the IDs to link or unlink an employee and schedule group, or to list
 * available employees.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;

public record AddScheduleGroupEmployeeCommand(Guid ScheduleGroupId, Guid EmployeeId);
public record RemoveScheduleGroupEmployeeCommand(Guid ScheduleGroupId, Guid EmployeeId);
public record GetAvailibleEmployeesCommand(Guid ScheduleGroupId, Guid? DepartmentId);
