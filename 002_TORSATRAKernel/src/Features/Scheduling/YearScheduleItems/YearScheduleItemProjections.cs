/*
 * Maps year schedule item records to ScheduleItemDto with the type fixed to Year, either for one
 * loaded record or as a LINQ projection.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;

public static class YearScheduleItemProjections
{
    public static ScheduleItemDto ToDto(this YearScheduleItemRecord input)
    {
        return new ScheduleItemDto(input.Id, input.Code, input.HtmlColor, input.Description, input.Hours, ScheduleItemType.Year);
    }

    /// <summary>
    /// The argument order matches ToDto so that both paths produce identical DTOs.
    /// </summary>
    public static IQueryable<ScheduleItemDto> ScheduleItemToDto(this IQueryable<YearScheduleItemRecord> query)
    {
        return query.Select(s => new ScheduleItemDto(
            s.Id,
            s.Code,
            s.HtmlColor,
            s.Description,
            s.Hours,
            ScheduleItemType.Year
        ));
    }
}
