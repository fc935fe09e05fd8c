/*
 * Collects the error code strings for schedule items, in the pattern
 * KernelError.EmployeeScheduleItem, then the field, then the failure kind. It covers missing,
 * invalid, too long and duplicate values, not-found items and locked items.
 */
namespace TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems
{
    public static class EmployeeScheduleItemErrors
    {
        public const string HtmlColorMissing = "KernelError.EmployeeScheduleItem.HtmlColor.Missing";
        /// <summary>
        /// The description constants report under the Name segment of the code string, so the field
        /// name inside the code differs from the constant's name.
        /// </summary>
        public const string DescriptionMissing = "KernelError.EmployeeScheduleItem.Name.Missing";
        public const string IdMissing = "KernelError.EmployeeScheduleItem.Id.Missing";

        public const string HtmlColorInvalid = "KernelError.EmployeeScheduleItem.HtmlColor.Invalid";
        public const string HoursInvalid = "KernelError.EmployeeScheduleItem.Hours.Invalid";

        public const string CodeTooLong = "KernelError.EmployeeScheduleItem.Code.TooLong";
        public const string HtmlColorTooLong = "KernelError.EmployeeScheduleItem.HtmlColor.TooLong";
        public const string DescriptionTooLong = "KernelError.EmployeeScheduleItem.Name.TooLong";

        public const string DuplicateDescription = "KernelError.EmployeeScheduleItem.Name.Duplicate";
        public const string NotFound = "KernelError.EmployeeScheduleItem.NotFound";

        /// <summary>
        /// LockedItem's code ends in Blocked and carries no field segment, so it applies to the
        /// item as a whole.
        /// </summary>
        public const string LockedItem = "KernelError.EmployeeScheduleItem.Blocked";
    }
}
