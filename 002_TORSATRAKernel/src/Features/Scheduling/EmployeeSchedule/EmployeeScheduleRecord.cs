/*
 * Entity that ties one employee to a schedule group and a schedule item on a single calendar date.
 * It holds each foreign-key Guid next to its matching navigation property.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;

public class EmployeeScheduleRecord
{
    public Guid Id { get; set; }
    public Guid EmployeeId { get; set; }
    public Guid ScheduleGroupId { get; set; }
    public Guid ScheduleTypeId { get; set; }
    public DateOnly Timestamp { get; set; }

    public EmployeeRecord Employee { get; set; }
    public ScheduleGroupRecord ScheduleGroup { get; set; }
    public EmployeeScheduleItemRecord ScheduleType { get; set; }

}
