/*
 * Stored schedule item; IsSystem decides whether projections report it as ProjectSystem or Project
 * type.
 */
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems
{
    /// <summary>
    /// Record for storing employee schedule items in database
    /// </summary>
    public class EmployeeScheduleItemRecord
    {
        public Guid Id { set; get; }
        public bool IsSystem { get; set; }
        public string Code { set; get; } = "";
        public string HtmlColor { set; get; } = "";
        public string Description { set; get; } = "";
        /// <summary>
        /// New records get 8 hours unless set otherwise.
        /// </summary>
        public int Hours { set; get; } = 8;
        /// <summary>
        /// Schedule entries that use this item.
        /// </summary>
        public ICollection<EmployeeScheduleRecord> ScheduledItems { set; get; } = new List<EmployeeScheduleRecord>();
    }
}
