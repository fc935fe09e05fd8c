/*
 * Error keys for vacation schedule items and the length bounds for their code, description and
 * HTML color.
 */
namespace TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems
{
    /// <summary>
    /// The keys are const and are inlined into referencing assemblies, so changing one requires
    /// rebuilding those assemblies.
    /// </summary>
    public static class VacationScheduleItemErrors
    {
        public const string IdMissing = "KernelError.VacationScheduleItem.Id.Missing";
        public const string HtmlColorMissing = "KernelError.VacationScheduleItem.HtmlColor.Missing";
        public const string DescriptionMissing = "KernelError.VacationScheduleItem.Name.Missing";
        public const string HtmlColorInvalid = "KernelError.VacationScheduleItem.HtmlColor.Invalid";
        public const string HoursInvalid = "KernelError.VacationScheduleItem.Hours.Invalid";
        public const string CodeTooLong = "KernelError.VacationScheduleItem.Code.TooLong";
        public const string HtmlColorTooLong = "KernelError.VacationScheduleItem.HtmlColor.TooLong";
        public const string DescriptionTooLong = "KernelError.VacationScheduleItem.Name.TooLong";
        public const string DuplicateDescription = "KernelError.VacationScheduleItem.Code.Duplicate";
        public const string NotFound = "KernelError.VacationScheduleItem.NotFound";
        public const string LockedItem = "KernelError.VacationScheduleItem.Blocked";
    }

    public static class VacationScheduleItemValidation
    {
        /// <summary>
        /// Each bound is const and is inlined the same way as the keys, so changing a bound also
        /// requires rebuilding its consumers.
        /// </summary>
        public const int MaxScheduleCodeLength = 2;
        public const int MaxScheduleDescriptionLength = 60;
        public const int MaxHtmlColorLength = 7;
    }
}
