/*
 * Collects the error code strings for chart queries, in the pattern KernelError.ScheduleCharting,
 * then the field, then the failure kind. The department, project and schedule group ids each have
 * a Missing and an Invalid code. Separate codes cover an invalid year, an invalid week and an
 * invalid week range.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ScheduleCharting
{
    public static class ScheduleChartingErrors
    {
        public const string DepartmentIdMissing = "KernelError.ScheduleCharting.DepartmentId.Missing";
        public const string ProjectIdMissing = "KernelError.ScheduleCharting.ProjectId.Missing";
        public const string ScheduleGroupIdMissing = "KernelError.ScheduleCharting.ScheduleGroupId.Missing";

        public const string DepartmentIdInvalid = "KernelError.ScheduleCharting.DepartmentId.Invalid";
        public const string ProjectIdInvalid = "KernelError.ScheduleCharting.ProjectId.Invalid";
        public const string ScheduleGroupIdInvalid = "KernelError.ScheduleCharting.ScheduleGroupId.Invalid";

        public const string InvalidYear = "KernelError.ScheduleCharting.Year.Invalid";
        public const string InvalidWeek = "KernelError.ScheduleCharting.Week.Invalid";
        /// <summary>
        /// InvalidWeekRange is separate from InvalidWeek, giving a code for the range as a whole
        /// apart from a single week.
        /// </summary>
        public const string InvalidWeekRange = "KernelError.ScheduleCharting.WeekRange.Invalid";
    }
}
