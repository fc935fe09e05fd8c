/*
 * Defines the calendar builder's error codes: one for a missing employee id, one for an invalid
 * employee id and one for an invalid year.
 */
namespace TORSATRA.Kernel.Features.Scheduling.CalendarBuilder
{
    public static class CalendarBuilderErrors
    {
        public const string EmployeeIdMissing = "KernelError.CalendarBuilder.EmployeeId.Missing";

        public const string InvalidYear = "KernelError.CalendarBuilder.Year.Invalid";
        public const string EmployeeIdInvalid = "KernelError.CalendarBuilder.EmployeeId.Invalid";
    }
}
