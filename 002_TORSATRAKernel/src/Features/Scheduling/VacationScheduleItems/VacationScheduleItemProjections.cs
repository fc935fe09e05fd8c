/*
 * Turns vacation schedule item records into ScheduleItemDto values. One method works on a record
 * already in memory, and the other is a LINQ projection that Entity Framework turns into the
 * query's select. Both map IsSystem to ScheduleItemType.VacationSystem and other items to
 * Vacation, so a change to one mapping must be made in the other too.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems
{
    public static class VacationScheduleItemProjections
    {
        public static ScheduleItemDto ToDto(this VacationScheduleItemRecord input)
        {
            return new ScheduleItemDto(
                input.Id,
                input.Code,
                input.HtmlColor,
                input.Description,
                input.Hours,
                input.IsSystem ? ScheduleItemType.VacationSystem : ScheduleItemType.Vacation
            );
        }

        public static IQueryable<ScheduleItemDto> ScheduleItemToDto(this IQueryable<VacationScheduleItemRecord> query)
        {
            return query.Select(s => new ScheduleItemDto(
                s.Id,
                s.Code,
                s.HtmlColor,
                s.Description,
                s.Hours,
                s.IsSystem ? ScheduleItemType.VacationSystem : ScheduleItemType.Vacation
            ));
        }
    }
}
