/*
 * Immutable records carry schedule item data: add and edit commands, a read shape that adds the
 * item type, and commands that ask for vacation or project group schedules by week, year and week
 * count.
 */
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Shared.Features.Scheduling.Contracts;

public record AddScheduleItemCommand(string Code, string HtmlColor, string Description, int Hours);
/// <summary>
/// Same fields as the add command, plus the Id of the item to change.
/// </summary>
public record EditScheduleItemCommand(Guid Id, string Code, string HtmlColor, string Description, int Hours);
public record ScheduleItemDto(Guid Id, string Code, string HtmlColor, string Description, int Hours, ScheduleItemType ItemType)
{
    /// <summary>
    /// A null Description shows as empty text, so display code never receives null.
    /// </summary>
    public string DisplayText => Description ?? "";
}

public record CreateVacationScheduleCommand(int Week, int Year, int Weeks, Guid DepartmentId, bool OperationalDocument, bool IncludeLegenda);
public record CreateEmployeeProjectGroupScheduleCommand(int Week, int Year, int Weeks, Guid ScheduleGroupId, bool OperationalDocument, bool IncludeLegenda);
