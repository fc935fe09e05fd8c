using System.Globalization;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Shared.Helpers;

/// <summary>
/// Week arithmetic. Weeks start on Monday. ISO: week 1 holds the first Thursday of the year.
/// Normal: week 1 is the week that holds 1 January.
/// </summary>
public static class DateOnlyHelper
{
   /// <summary>
   /// The Monday of the given week.
   /// </summary>
   public static DateOnly WeekAndYearToDate(WeekDefinition weekDefinition, int week, int year)
   {
      if (weekDefinition == WeekDefinition.ISO)
      {
         return DateOnly.FromDateTime(ISOWeek.ToDateTime(year, week, DayOfWeek.Monday));
      }
      return AddWeeks(EnsureMonday(new DateOnly(year, 1, 1)), week - 1);
   }

   public static DateOnly AddWeeks(DateOnly date, int weeks)
   {
      return date.AddDays(weeks * 7);
   }

   /// <summary>
   /// The Monday on or before the date.
   /// </summary>
   public static DateOnly EnsureMonday(DateOnly date)
   {
      int offset = ((int)date.DayOfWeek + 6) % 7;
      return date.AddDays(-offset);
   }

   public static int GetWeekNumber(WeekDefinition weekDefinition, DateOnly date)
   {
      if (weekDefinition == WeekDefinition.ISO)
      {
         return ISOWeek.GetWeekOfYear(date.ToDateTime(TimeOnly.MinValue));
      }
      // The days of late December in the week that holds the next 1 January are in its week 1.
      var monday = EnsureMonday(date);
      return monday.AddDays(6).Year > monday.Year ? 1 : (monday.DayNumber - WeekAndYearToDate(weekDefinition, 1, date.Year).DayNumber) / 7 + 1;
   }

   public static int GetWeekNumber(this DateOnly date, WeekDefinition weekDefinition)
   {
      return GetWeekNumber(weekDefinition, date);
   }
}
