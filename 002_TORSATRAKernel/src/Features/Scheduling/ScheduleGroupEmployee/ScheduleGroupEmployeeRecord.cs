/*
 * Links one employee to one schedule group by id, with optional navigation properties for both
 * sides.
 */
using System;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;

public class ScheduleGroupEmployeeRecord
{
    public Guid Id { get; set; }
    /// <summary>
    /// Empty until assigned.
    /// </summary>
    public Guid ScheduleGroupId { get; set; } = Guid.Empty;
    public Guid EmployeeId { get; set; } = Guid.Empty;

    public ScheduleGroupRecord? ScheduleGroup { get; set; }
    public EmployeeRecord? Employee { get; set; }
}
