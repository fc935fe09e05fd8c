/*
 * Entity for one employee's vacation entry on a single calendar day. It links the employee and the
 * schedule type both by id and by navigation properties.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule
{
    public class VacationScheduleRecord
    {
        public Guid Id { get; set; }
        public Guid EmployeeId { get; set; }
        public Guid ScheduleTypeId { get; set; }

        public DateOnly Timestamp { get; set; }
        public EmployeeRecord Employee { get; set; }
        public VacationScheduleItemRecord ScheduleType { get; set; }
    }
}
