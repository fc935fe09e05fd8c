/*
 * Collects the error code strings for employee schedule entries, in the pattern
 * KernelError.EmployeeSchedule, then the field, then the failure kind. Each referenced id
 * (employee, schedule group, schedule item and department) has both a Missing and an Invalid code.
 * Date problems are reported under a Date or a Dates segment.
 */
namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule
{
    public static class EmployeeScheduleErrors
    {
        public const string IdMissing = "KernelError.EmployeeSchedule.Id.Missing";
        public const string EmployeeIdMissing = "KernelError.EmployeeSchedule.EmployeeId.Missing";
        public const string ScheduleGroupIdMissing = "KernelError.EmployeeSchedule.ScheduleGroupId.Missing";
        public const string ScheduleItemIdMissing = "KernelError.EmployeeSchedule.ScheduleItemId.Missing";
        public const string DepartmentIdMissing = "KernelError.EmployeeSchedule.DepartmentId.Missing";
        /// <summary>
        /// The Invalid codes sit apart from the Missing codes, so a caller can tell an absent id
        /// from one that was supplied but rejected.
        /// </summary>
        public const string EmployeeIdInvalid = "KernelError.EmployeeSchedule.EmployeeId.Invalid";
        public const string ScheduleGroupIdInvalid = "KernelError.EmployeeSchedule.ScheduleGroupId.Invalid";
        public const string ScheduleItemIdInvalid = "KernelError.EmployeeSchedule.ScheduleItemId.Invalid";
        public const string DepartmentIdInvalid = "KernelError.EmployeeSchedule.DepartmentId.Invalid";

        public const string InvalidDate = "KernelError.EmployeeSchedule.Date.Invalid";
        public const string InvalidStartDate = "KernelError.EmployeeSchedule.Date.Invalid";
        public const string InvalidDates = "KernelError.EmployeeSchedule.Dates.Invalid";

        /// <summary>
        /// BlockedItem is reported under the ScheduleItemId field, which ties the failure to the
        /// schedule item chosen for the entry.
        /// </summary>
        public const string BlockedItem = "KernelError.EmployeeSchedule.ScheduleItemId.Blocked";
    }
}
