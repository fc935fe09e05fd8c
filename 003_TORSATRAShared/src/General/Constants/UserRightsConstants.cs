/*
 * Defines the user right names and, in UserRightsModel, which flags each right may carry. Thirteen
 * rights allow View, Print, Create, Edit and Delete. ApplicationSettings alone allows View, Edit
 * and SystemAdmin, and none of Print, Create or Delete. The model is keyed by the same string
 * constants, so a right's name and the key that finds its allowed flags are one value. The model
 * is built with Dictionary's default comparer, which is ordinal and case-sensitive, so a name that
 * differs only in case is not found.
 */
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Shared.General.Constants;

public static class UserRightsConstants
{
   /// <summary>
   /// Right names, as stored in the UserRights table.
   /// </summary>
   public const string ApplicationSettings          = "ApplicationSettings";
   /// <summary>
   /// The text of each constant is the value itself, not just a label, so changing it changes the
   /// name stored for the right. Rows saved under the old text then stop matching this constant and
   /// its model entry.
   /// </summary>
   public const string Branches                     = "Branches";
   public const string CalculationPeriods           = "CalculationPeriods";
   public const string Departments                  = "Departments";
   public const string EmployeeProjectSchedule      = "EmployeeProjectSchedule";
   public const string EmployeeProjectScheduleItems = "EmployeeProjectScheduleItems";
   public const string Employees                    = "Employees";
   public const string ProjectHours                 = "ProjectHours";
   public const string Projects                     = "Projects";
   public const string Suppliers                    = "Suppliers";
   public const string VacationSchedule             = "VacationSchedule";
   public const string VacationScheduleItems        = "VacationScheduleItems";
   public const string YearSchedule                 = "YearSchedule";
   /// <summary>
   /// A new right needs both a constant here and an entry in UserRightsModel below. The model uses
   /// index initializers, so a repeated key silently replaces the earlier flags instead of
   /// throwing.
   /// </summary>
   public const string YearScheduleItems            = "YearScheduleItems";

   /// <summary>
   /// Every known right with the flags that can be given for it.
   /// </summary>
   public static readonly IReadOnlyDictionary<string, UserRightFlags> UserRightsModel = new Dictionary<string, UserRightFlags>
   {
      [ApplicationSettings]          = UserRightFlags.View | UserRightFlags.Edit | UserRightFlags.SystemAdmin,
      [Branches]                     = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [CalculationPeriods]           = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [Departments]                  = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [EmployeeProjectSchedule]      = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [EmployeeProjectScheduleItems] = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [Employees]                    = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [ProjectHours]                 = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [Projects]                     = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [Suppliers]                    = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [VacationSchedule]             = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [VacationScheduleItems]        = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [YearSchedule]                 = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
      [YearScheduleItems]            = UserRightFlags.View | UserRightFlags.Print | UserRightFlags.Create | UserRightFlags.Edit | UserRightFlags.Delete,
   };
}
