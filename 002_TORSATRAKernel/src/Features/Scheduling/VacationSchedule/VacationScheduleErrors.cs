/*
 * Error keys for vacation schedule entries, split into missing ids, invalid ids and date problems.
 */
namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule
{
    /// <summary>
    /// The members are const and are inlined into referencing assemblies at compile time, so any
    /// change to a key requires rebuilding those assemblies.
    /// </summary>
    public static class VacationScheduleErrors
    {
        public const string IdMissing = "KernelError.VacationSchedule.Id.Missing";
        public const string EmployeeIdMissing = "KernelError.VacationSchedule.EmployeeId.Missing";
        public const string ScheduleItemIdMissing = "KernelError.VacationSchedule.ScheduleItemId.Missing";
        public const string DepartmentIdMissing = "KernelError.VacationSchedule.DepartmentId.Missing";

        public const string EmployeeIdInvalid = "KernelError.VacationSchedule.EmployeeId.Invalid";
        public const string ScheduleItemIdInvalid = "KernelError.VacationSchedule.ScheduleItemId.Invalid";
        public const string DepartmentIdInvalid = "KernelError.VacationSchedule.DepartmentId.Invalid";

        public const string InvalidDate = "KernelError.VacationSchedule.Date.Invalid";
        public const string InvalidStartDate = "KernelError.VacationSchedule.Date.Invalid";
        public const string InvalidDates = "KernelError.VacationSchedule.Dates.Invalid";
    }
}
