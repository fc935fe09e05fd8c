using TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;
namespace TORSATRA.Kernel.Features.Scheduling.YearSchedule;

/// <summary>
/// Database record for year schedule feature, this record is called "YearSchedule" in database.
/// </summary>
public class YearScheduleRecord
{
    /// <summary>
    /// Id of the year schedule record.
    /// </summary>
    public Guid Id { get; set; }
    
    /// <summary>
    /// The id of the YearScheduleItem that this year schedule record contains.
    /// </summary>
    public Guid ScheduleTypeId { get; set; }

    /// <summary>
    /// Specific date that this year schedule record is created for.
    /// </summary>
    public DateOnly Timestamp { get; set; }

    /// <summary>
    /// The year schedule item that this year schedule record contains.
    /// </summary>
    public YearScheduleItemRecord ScheduleType { get; set; } = null!;
}
