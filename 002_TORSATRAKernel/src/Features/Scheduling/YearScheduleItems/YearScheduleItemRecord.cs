/*
 * Entity for a year schedule item. Strings default to empty, Hours defaults to 8, and
 * ScheduledItems holds the related YearScheduleRecord entries.
 */
using TORSATRA.Kernel.Features.Scheduling.YearSchedule;

namespace TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;

public class YearScheduleItemRecord
{
    public Guid Id          { get; set; }

    public string Code { get; set; } = "";

    public string HtmlColor { get; set; } = "";

    public string Description { get; set; } = "";

    public int Hours { get; set; } = 8;

    public ICollection<YearScheduleRecord> ScheduledItems { get; set; } = [];

}
