/*
 * Describes one cell of a rendered grid: its text, colours, four borders, an optional date and
 * optional ids linking it to an employee, project, group or schedule item. DrawCell and
 * DrawTranslatedCell build a left-aligned, vertically centred cell with all four borders in one
 * colour. WeekSeperator can then darken the left edge on Mondays and the right edge on Fridays.
 * Each class maps itself to a matching contract DTO through GetDto, and GridCell's GetDto calls
 * the text and border conversions.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.DataObjects;

public class GridCell
{
    public GridCellText TextBlock { get; set; } = new GridCellText();
    public string ForegroundColor { get; set; } = "#000000";
    public string BackgroundColor { get; set; } = "#FFFFFF";
    public int IncludeCells { get; set; }
    public GridCellBorder LeftBorder { get; set; } = new GridCellBorder();
    public GridCellBorder RightBorder{ get; set; } = new GridCellBorder();
    public GridCellBorder BottomBorder { get; set; } = new GridCellBorder();
    public GridCellBorder TopBorder { get; set; } = new GridCellBorder();
    public DateOnly? Timestamp { get; set; }

    public Guid? EmployeeId { get; set; }
    public Guid? ProjectId { get; set; }
    public Guid? GroupId { get; set; }
    public Guid? ScheduleItemId { get; set; }

    public bool Editable { get; set; } = false;
    /// <summary>
    /// Puts code into Text as given and leaves ToBeTranslatedText empty; DrawTranslatedCell below
    /// does the reverse.
    /// </summary>
    public static GridCell DrawCell(string code, string backgroundColor = "#FFFFFF", string allBorderColor = "#CCCCCC", bool bold = false)
    {
        var myCell = new GridCell
        {
            TextBlock = new GridCellText
            {
                Text = code,
                TextAlignment = TextAligment.Left,
                VerticalAlignment = VerticalTextAligment.Center,
                Bold = bold
            },
            BackgroundColor = backgroundColor
        };
        myCell.AllBorders(allBorderColor);
        return myCell;
    }

    public static GridCell DrawTranslatedCell(string translationString, string backgroundColor = "#FFFFFF", string allBorderColor = "#CCCCCC", bool bold = false)
    {
        var myCell = new GridCell
        {
            TextBlock = new GridCellText
            {
                ToBeTranslatedText = translationString,
                TextAlignment = TextAligment.Left,
                VerticalAlignment = VerticalTextAligment.Center,
                Bold = bold
            },
            BackgroundColor = backgroundColor
        };
        myCell.AllBorders(allBorderColor);
        return myCell;
    }

    /// <summary>
    /// Changes and returns the same cell it was given. Call it after AllBorders, not before:
    /// AllBorders swaps in new border objects and would drop the black edge. On a Monday the left
    /// border becomes #000000, on a Friday the right border does, and every other day leaves the
    /// cell unchanged.
    /// </summary>
    public static GridCell WeekSeperator(DateOnly myDate, GridCell myCell)
    {
        if (myDate.DayOfWeek == DayOfWeek.Monday)
        {
            myCell.LeftBorder.BorderColor = "#000000";
        }
        else if (myDate.DayOfWeek == DayOfWeek.Friday)
        {
            myCell.RightBorder.BorderColor = "#000000";
        }

        return myCell;
    }

    /// <summary>
    /// Creates a separate border object for each side instead of recolouring the existing ones, so
    /// no two sides or cells share one instance.
    /// </summary>
    public void AllBorders(string color = "#CCCCCC")
    {
        LeftBorder = new GridCellBorder(color);
        RightBorder = new GridCellBorder(color);
        BottomBorder = new GridCellBorder(color);
        TopBorder = new GridCellBorder(color);
    }

    public GridCellDto GetDto()
    {
        return new GridCellDto(TextBlock.GetDto(), ForegroundColor, BackgroundColor, LeftBorder.GetDto(), RightBorder.GetDto(), BottomBorder.GetDto(), TopBorder.GetDto(), IncludeCells, Timestamp, EmployeeId, ProjectId, GroupId, ScheduleItemId);
    }
}

public class GridCellBorder
{
    public string BorderColor { get; set; } = "#FFFFFF";

    public GridCellBorder()
    {
        
    }

    public GridCellBorder(string color)
    {
        BorderColor = color;
    }

    public GridCellBorderDto GetDto()
    {
        return new GridCellBorderDto(BorderColor);
    }
}

public class GridCellText
{
    public string Text { get; set; } = "";
    public TextAligment TextAlignment { get; set; }
    public VerticalTextAligment VerticalAlignment { get; set; }
    public int TextSize { get; set; } = 11;
    public bool Bold { get; set; }
    public bool Italic { get; set; }
    public string ToBeTranslatedText { get; set; } = "";
    /// <summary>
    /// Has no initializer, so it stays null until set, and GetDto passes that null on.
    /// </summary>
    public string[] Arguments { get; set; }

    public GridCellTextDto GetDto()
    {
        return new GridCellTextDto(Text, TextAlignment, VerticalAlignment, TextSize, Bold, Italic, ToBeTranslatedText, Arguments);
    }
}
