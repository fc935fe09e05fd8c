/*
 * Error keys for year schedule entries, covering the entry id, the schedule item id and dates.
 * Being const, they are inlined into referencing assemblies, which must be rebuilt when a key
 * changes.
 */
namespace TORSATRA.Kernel.Features.Scheduling.YearSchedule
{
    public static class YearScheduleErrors
    {
        public const string IdMissing = "KernelError.YearScheduleErrors.Id.Missing";
        public const string ScheduleItemIdMissing = "KernelError.YearScheduleErrors.ScheduleItemId.Missing";
        public const string ScheduleItemIdInvalid = "KernelError.YearScheduleErrors.ScheduleItemId.Invalid";

        public const string InvalidDate = "KernelError.YearScheduleErrors.Date.Invalid";
        public const string InvalidStartDate = "KernelError.YearScheduleErrors.Date.Invalid";
        public const string InvalidDates = "KernelError.YearScheduleErrors.Dates.Invalid";
    }
}
