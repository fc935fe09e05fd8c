/*
 * Entity for one vacation schedule item, holding its code, colour, description and hours, with a
 * navigation to the vacation schedule entries that refer to it.
 */
using TORSATRA.Kernel.Features.Scheduling.VacationSchedule;

namespace TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems
{
    public class VacationScheduleItemRecord
    {
        public Guid Id { get; set; }
        public bool IsSystem { get; set; }
        public string Code { get; set; } = "";
        public string HtmlColor { get; set; } = "";
        public string Description { get; set; } = "";
        /// <summary>
        /// This default of 8 applies only when no value is assigned, and the handler's add path
        /// always assigns the command's hours.
        /// </summary>
        public int Hours { get; set; } = 8;

        public ICollection<VacationScheduleRecord> ScheduledItems { get; set; } = new List<VacationScheduleRecord>();
    }
}
