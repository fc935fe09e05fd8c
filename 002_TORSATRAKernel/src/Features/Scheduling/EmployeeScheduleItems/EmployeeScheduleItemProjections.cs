using TORSATRA.Shared.Features.Scheduling.Contracts;
using System.Linq.Expressions;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems
{
    /// <summary>
    /// Extension methods for linq projections, ocurring in Employee Schedule Item
    /// </summary>
    public static class EmployeeScheduleItemProjections
    {
        /// <summary>
        /// Copy an employee schedule item record to a dto
        /// </summary>
        /// <param name="input">Employee schedule item record</param>
        /// <returns>Dto representing ScheduleItemRecord</returns>
        public static ScheduleItemDto ToDto(this EmployeeScheduleItemRecord input)
        {
            // Record-to-dto mapping for in-memory use; must stay in step with ScheduleItemToDto so
            // both paths give the same dto.
            return new ScheduleItemDto(
                input.Id, input.Code, input.HtmlColor, input.Description, input.Hours,
                input.IsSystem ? Shared.General.Enumerations.ScheduleItemType.ProjectSystem : Shared.General.Enumerations.ScheduleItemType.Project);
        }

        /// <summary>
        /// Project ScheduleItemRecord list to a list of dtos
        /// </summary>
        /// <returns>Queryable of dto's that can be used for further query filtering</returns>
        public static IQueryable<ScheduleItemDto> ScheduleItemToDto(this IQueryable<EmployeeScheduleItemRecord> query)
        {
            // Built as an expression so the provider can translate it into the query instead of
            // loading whole records; IsSystem maps to System, anything else to Engagement.
            Expression<Func<EmployeeScheduleItemRecord, ScheduleItemDto>> expr = s => new ScheduleItemDto(s.Id, s.Code, s.HtmlColor, s.Description, s.Hours,
                s.IsSystem ? Shared.General.Enumerations.ScheduleItemType.ProjectSystem : Shared.General.Enumerations.ScheduleItemType.Project);
            return query.Select(expr);
        }
    }
}
