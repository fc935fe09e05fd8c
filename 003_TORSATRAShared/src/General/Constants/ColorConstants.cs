/*
 * HTML hex color strings in #RRGGBB form, shared as named constants.
 */
namespace TORSATRA.Shared.General.Constants;

public static class ColorConstants
{
   public const string LightGray       = "#CCCCCC";
   public const string DarkGray        = "#666666";
   public const string Black           = "#000000";
   public const string White           = "#FFFFFF";
   /// <summary>
   /// This differs from Red only in the red channel (F0 against FF), so the two values stay
   /// distinct strings while looking almost the same.
   /// </summary>
   public const string ScheduledDouble = "#F00000";
   public const string Red             = "#FF0000";
   public const string Yellow          = "#FFFF00";
   public const string Magenta         = "#FF00FF";
   public const string Green           = "#008000";
   public const string Blue            = "#0000FF";
   public const string DarkBlue        = "#0000AA";
   public const string LightBlue       = "#6666FF";
}
