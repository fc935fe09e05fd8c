/*
 * Error keys for schedule group operations and the upper bound on the length of a group name.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    public static class ScheduleGroupErrors
    {
        public const string IdMissing = "KernelError.ScheduleGroup.Id.Missing";
        public const string NameMissing = "KernelError.ScheduleGroup.Name.Missing";
        public const string DepartmentIdMissing = "KernelError.ScheduleGroup.DepartmentId.Missing";
        public const string DepartmentIdInvalid = "KernelError.ScheduleGroup.DepartmentId.Invalid";
        public const string NameTooLong = "KernelError.ScheduleGroup.Name.TooLong";
        public const string NotFound = "KernelError.ScheduleGroup.NotFound";
    }

    public static class ScheduleGroupValidation
    {
        /// <summary>
        /// This is a const, so the value 60 is compiled into each referencing assembly. Changing it
        /// requires rebuilding those assemblies.
        /// </summary>
        public const int MaxScheduleGroupNameLength = 60;

    }
}
