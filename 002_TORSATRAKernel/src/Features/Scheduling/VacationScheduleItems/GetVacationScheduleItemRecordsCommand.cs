/*
 * A parameterless record, so every instance is equal to every other by record value equality.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;

namespace TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems
{
    public record GetVacationScheduleItemRecordsCommand();
}
