/*
 * A parameterless record, so all its instances are equal under record value equality.
 */
namespace TORSATRA.Kernel.Features.Scheduling.YearScheduleItems
{
    public record GetYearScheduleItemRecordsCommand();
}
