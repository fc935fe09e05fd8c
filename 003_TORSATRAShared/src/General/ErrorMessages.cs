/*
 * Two groups of string fragments: fault kinds, such as Missing or Invalid, and field tags that
 * name what a fault concerns.
 */
namespace TORSATRA.Shared.General;

public static class ErrorMessages
{
   /// <summary>
   /// Fault kinds, from Missing through RenderingFailure. RenderingFailure equals the last segment
   /// of the schedule rendering error codes.
   /// </summary>
   public const string Missing          = "Missing";
   public const string Invalid          = "Invalid";
   public const string Duplicate        = "Duplicate";
   public const string NotFound         = "NotFound";
   public const string TooLong          = "TooLong";
   public const string TooShort         = "TooShort";
   public const string Blocked          = "Blocked";
   public const string RenderingFailure = "RenderingFailure";

   /// <summary>
   /// Field tags, from Name down to MagicGuid, each naming a single input field.
   /// </summary>
   public const string Name             = "Name";
   public const string Code             = "Code";
   /// <summary>
   /// Date_Tag, Dates_Tag and Id_Tag carry a suffix in their member names, but their string values
   /// have none.
   /// </summary>
   public const string Date_Tag         = "Date";
   public const string Dates_Tag        = "Dates";
   public const string LoginName        = "LoginName";
   public const string Password         = "Password";
   public const string LoginCredentials = "LoginCredentials";
   public const string SettingName      = "SettingName";
   public const string SettingValue     = "SettingValue";
   public const string Year             = "Year";
   public const string Week             = "Week";
   public const string WeekRange        = "WeekRange";
   public const string HtmlColor        = "HtmlColor";
   public const string Hours            = "Hours";
   public const string Id_Tag           = "Id";
   public const string BranchId         = "BranchId";
   public const string DepartmentId     = "DepartmentId";
   public const string EmployeeId       = "EmployeeId";
   public const string ScheduleItemId   = "ScheduleItemId";
   public const string ScheduleGroupId  = "ScheduleGroupId";
   public const string ProjectId        = "ProjectId";
   public const string CalculationPeriodId = "CalculationPeriodId";
   public const string MagicGuid        = "MagicGuid";

}
