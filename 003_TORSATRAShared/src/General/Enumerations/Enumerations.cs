/*
 * Shared enums for filters, week numbering, text alignment, schedule kinds, timeline scales, user
 * rights and licensed modules.
 */
namespace TORSATRA.Shared.General.Enumerations;

public enum DataFilter
{
   All,
   ActiveOnly,
   InactiveOnly
}

public enum WeekDefinition
{
   Normal,
   ISO
}

public enum VerticalTextAligment
{ 
   Top,
   Center,
   Bottom
}

public enum TextAligment
{
   Left,
   Center,
   Right
}

public enum ScheduleItemType
{
   Year,
   Vacation,
   VacationSystem,
   Project,
   ProjectSystem
}

public enum ScheduleItemsType
{
   Year,
   Vacation,
   EmployeeProject
}

public enum ScheduleRenderMethod
{
   Screen,
   Vacation,
   EmployeeProject
}

public enum TimeLineOverview
{
   Day,
   Week,
   /// <summary>
   /// Day and Week take 0 and 1, while Month and EvaluationPeriod are set to 3 and 5, which leaves
   /// 2 and 4 unused.
   /// </summary>
   Month = 3,
   EvaluationPeriod = 5
}

/// <summary>
/// Rights combine by bitwise OR, so View, Print and Edit together make 1 + 2 + 8 = 11.
/// </summary>
[Flags]
public enum UserRightFlags
{
   None         = 0,
   View         = 1 << 0, // 1
   Print        = 1 << 1, // 2
   Create       = 1 << 2, // 4
   Edit         = 1 << 3, // 8
   Delete       = 1 << 4, // 16
   SystemAdmin  = 1 << 5  // 32
}

/// <summary>
/// Modules combine as bits, so all three modules together give 7.
/// </summary>
[Flags]
public enum ApplicationModules
{
   None                 = 0,
   VacationModule       = 1 << 0,  // 1
   EmployeeProjectModule= 1 << 1,  // 2
   ScheduleAnalysisModule = 1 << 2,  // 4
}
