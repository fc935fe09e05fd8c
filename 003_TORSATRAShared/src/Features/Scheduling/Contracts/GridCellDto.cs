namespace TORSATRA.Shared.Features.Scheduling.Contracts;

/// <summary>
/// Represents a single cell significance
/// </summary>
/// <param name="TextBlock">Representation of text inside a cell</param>
/// <param name="ForegroundColor">Text color</param>
/// <param name="BackgroundColor">Background color</param>
/// <param name="LeftBorder">Representation of a left cell border</param>
/// <param name="RightBorder">Representation of a right cell border</param>
/// <param name="BottomBorder">Representation of a bottom cell border</param>
/// <param name="TopBorder">Representation of a top cell border</param>
/// <param name="IncludeCells">As an operation of merge cell can be with this value we merge cells if value is greater than 1</param>
public record GridCellDto(
    GridCellTextDto TextBlock,
    string ForegroundColor,
    string BackgroundColor,
    GridCellBorderDto LeftBorder,
    GridCellBorderDto RightBorder,
    GridCellBorderDto BottomBorder,
    GridCellBorderDto TopBorder,
    int IncludeCells,
    DateOnly? Timestamp = null,
    Guid? EmployeeId = null,
    Guid? ProjectId = null,
    Guid? GroupId = null,
    Guid? ScheduleItemId = null);
