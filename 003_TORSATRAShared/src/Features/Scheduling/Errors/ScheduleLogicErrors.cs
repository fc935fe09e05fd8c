/*
 * Error codes for schedule generation, written as dotted strings that name an area, a subject and
 * a kind of fault. They are codes rather than readable messages.
 */
namespace TORSATRA.Shared.Features.Scheduling.Errors;

public static class ScheduleLogicErrors
{
   public const string ScheduleGroupIdMissing           = "ScheduleLogic.ScheduleGroupId.Missing";
   public const string DepartmentIdMissing              = "ScheduleLogic.DepartmentId.Missing";
   public const string InvalidYear                      = "ScheduleLogic.Year.Invalid";
   public const string InvalidWeek                      = "ScheduleLogic.Week.Invalid";
   public const string ScheduleGroupIdInvalid           = "ScheduleLogic.ScheduleGroupId.Invalid";
   public const string DepartmentIdInvalid              = "ScheduleLogic.DepartmentId.Invalid";
   /// <summary>
   /// This code concerns the span of weeks as a whole, apart from the single-week and year codes
   /// above.
   /// </summary>
   public const string InvalidWeekRange                 = "ScheduleLogic.WeekRange.Invalid";
   public const string CalendarRenderingFailure         = "ScheduleLogic.Calendar.RenderingFailure";
   /// <summary>
   /// This one has no subject segment, unlike the calendar and legend rendering codes beside it, so
   /// it covers a rendering failure in general.
   /// </summary>
   public const string RenderingFailure                 = "ScheduleLogic.RenderingFailure";
   public const string LegendaRenderingFailure          = "ScheduleLogic.Legenda.RenderingFailure";
}
