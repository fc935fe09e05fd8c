/*
 * Entity Framework entity for a schedule group: a named group owned by a department, with an
 * active flag and collections of linked projects, employees and scheduled items.
 */
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    public class ScheduleGroupRecord
    {
        public Guid Id { get; set; }

        public string Name { get; set; } = "";

        public bool IsActive { get; set; } = true;

        public Guid DepartmentId { get; set; }
        /// <summary>
        /// null! only silences nullable warnings; the navigation stays null until Entity Framework
        /// loads it.
        /// </summary>
        public DepartmentRecord Department { get; set; } = null!;

        public ICollection<ScheduleGroupProjectRecord> ProjectLinks { get; set; } = [];
        public ICollection<ScheduleGroupEmployeeRecord> EmployeeLinks { get; set; } = [];
        public ICollection<EmployeeScheduleRecord> ScheduledItems { get; set; } = [];
    }
}
