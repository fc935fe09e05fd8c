/*
 * Transfer shape of an employee link, with the employee nested as a DTO.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using System;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;

public record ScheduleGroupEmployeeDto(
    Guid Id,
    Guid ScheduleGroupId,
    Guid EmployeeId,
    EmployeeDto Employee
    );
