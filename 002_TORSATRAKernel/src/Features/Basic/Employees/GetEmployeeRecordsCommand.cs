/*
 * Employee list request: an activity filter and an optional department.
 */
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Basic.Employees;

public record GetEmployeeRecordsCommand(DataFilter Filter, Guid? DepartmentId);
