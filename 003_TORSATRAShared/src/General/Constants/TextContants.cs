/*
 * Mixes configuration identifiers with dotted text keys. The identifiers are a CORS naming string
 * and JWT issuer and audience values. The keys cover license setup results and labels for days,
 * dates and months.
 */
namespace TORSATRA.Shared.General.Constants;

public static class TextContants
{
   public const string CorsNaming           = "TORSATRAWebClient";
   /// <summary>
   /// A JWT's issuer and audience claims are compared against configured values, so these strings
   /// must be identical wherever tokens are created and checked.
   /// </summary>
   public const string JwtIssuer            = "TORSATRA-AuthService";
   public const string JwtAudience          = "TORSATRA-WebApi";
   public const string LicenseSetupFailed   = "License.Setup.Failed";
   public const string LicenseSetupSuccess  = "License.Setup.Success";

   /// <summary>
   /// Short day keys exist only for Monday through Friday; there are no weekend entries.
   /// </summary>
   public const string MondayShort          = "Day.Monday.Short";
   public const string TuesdayShort         = "Day.Tuesday.Short";
   public const string WednesdayShort       = "Day.Wednesday.Short";
   public const string ThursdayShort        = "Day.Thursday.Short";
   public const string FridayShort          = "Day.Friday.Short";

   public const string MonthText            = "Date.Month";
   public const string WeekText             = "Date.Week";
   public const string DateText             = "Date.Date";
   public const string DayText              = "Date.Day";
   public const string DaysText             = "Date.Days";
   public const string HoursText            = "Date.Hours";

   /// <summary>
   /// Month keys follow the pattern Month.n for n from 1 to 12, so month 3 matches Month.3.
   /// </summary>
   public const string Month1               = "Month.1";
   public const string Month2               = "Month.2";
   public const string Month3               = "Month.3";
   public const string Month4               = "Month.4";
   public const string Month5               = "Month.5";
   public const string Month6               = "Month.6";
   public const string Month7               = "Month.7";
   public const string Month8               = "Month.8";
   public const string Month9               = "Month.9";
   public const string Month10              = "Month.10";
   public const string Month11              = "Month.11";
   public const string Month12              = "Month.12";
}
