/*
 * Integer layout sizes for drawn grids: row height, column widths, text size, and page and header
 * margins.
 */
namespace TORSATRA.Shared.General.Constants;

public static class DrawingContants
{
   public const int GridRowHeight    = 25;
   public const int NameGridWidth    = 200;
   public const int ProjectGridWidth = 250;
   public const int ScheduleGridWidth = 25;
   public const int TextSize = 8;
   public const int PageMargin = 70;
   public const int HeaderMargin = 40;

}
