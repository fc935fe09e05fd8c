/*
 * String keys naming the failures for schedule-group employee links, grouped as missing ids,
 * invalid ids and not found.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee
{
    /// <summary>
    /// The members are const, so their values are copied into each referencing assembly at compile
    /// time. Changing a key therefore requires rebuilding every assembly that uses it.
    /// </summary>
    public static class ScheduleGroupEmployeeErrors
    {
        public const string ScheduleGroupEmployeeIdMissing = "KernelError.ScheduleGroupEmployee.Id.Missing";
        public const string ScheduleGroupIdMissing = "KernelError.ScheduleGroupEmployee.ScheduleGroupId.Missing";
        public const string EmployeeIdMissing = "KernelError.ScheduleGroupEmployee.EmployeeId.Missing";
        public const string DepartmentIdMissing = "KernelError.ScheduleGroupEmployee.DepartmentId.Missing";
        public const string ScheduleGroupIdInvalid = "KernelError.ScheduleGroupEmployee.ScheduleGroupId.Invalid";
        public const string EmployeeIdInvalid = "KernelError.ScheduleGroupEmployee.EmployeeId.Invalid";
        public const string DepartmentIdInvalid = "KernelError.ScheduleGroupEmployee.DepartmentId.Invalid";
        public const string NotFound = "KernelError.ScheduleGroupEmployee.NotFound";
    }
}
