/*
 * Error keys for schedule-group project links. There is one missing key and one invalid key for
 * each id the add command carries, a missing key for the link's own id, and a not-found key.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject
{
    /// <summary>
    /// The values are const and are inlined into referencing assemblies at compile time, so
    /// renaming a key requires rebuilding those assemblies.
    /// </summary>
    public static class ScheduleGroupProjectErrors
    {
        public const string ScheduleGroupProjectIdMissing = "KernelError.ScheduleGroupProject.Id.Missing";
        public const string ScheduleGroupIdMissing = "KernelError.ScheduleGroupProject.ScheduleGroupId.Missing";
        public const string ProjectIdMissing = "KernelError.ScheduleGroupProject.ProjectId.Missing";
        public const string DepartmentIdMissing = "KernelError.ScheduleGroupProject.DepartmentId.Missing";
        public const string BranchIdMissing = "KernelError.ScheduleGroupProject.BranchId.Missing";
        public const string ScheduleGroupIdInvalid = "KernelError.ScheduleGroupProject.ScheduleGroupId.Invalid";
        public const string ProjectIdInvalid = "KernelError.ScheduleGroupProject.ProjectId.Invalid";
        public const string DepartmentIdInvalid = "KernelError.ScheduleGroupProject.DepartmentId.Invalid";
        public const string BranchIdInvalid = "KernelError.ScheduleGroupProject.BranchId.Invalid";
        public const string NotFound = "KernelError.ScheduleGroupProject.NotFound";
    }
}
