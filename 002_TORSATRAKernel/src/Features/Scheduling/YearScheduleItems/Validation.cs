/*
 * Error keys for year schedule items and the length bounds for their code, description and HTML
 * color. The bound values are the same as in the vacation item set.
 */
namespace TORSATRA.Kernel.Features.Scheduling.YearScheduleItems
{
    /// <summary>
    /// The keys are const and are inlined into referencing assemblies at compile time, so changing
    /// one requires rebuilding those assemblies.
    /// </summary>
    public static class YearScheduleItemErrors
    {
        public const string IdMissing = "KernelError.YearScheduleItem.Id.Missing";
        public const string HtmlColorMissing = "KernelError.YearScheduleItem.HtmlColor.Missing";
        public const string DescriptionMissing = "KernelError.YearScheduleItem.Name.Missing";
        public const string HtmlColorInvalid = "KernelError.YearScheduleItem.HtmlColor.Invalid";
        public const string HoursInvalid = "KernelError.YearScheduleItem.Hours.Invalid";
        public const string CodeTooLong = "KernelError.YearScheduleItem.Code.TooLong";
        public const string HtmlColorTooLong = "KernelError.YearScheduleItem.HtmlColor.TooLong";
        public const string DescriptionTooLong = "KernelError.YearScheduleItem.Name.TooLong";
        public const string DuplicateDescription = "KernelError.YearScheduleItem.Duplicate";

        public const string NotFound = "KernelError.YearScheduleItem.NotFound";
    }

    /// <summary>
    /// These bounds are separate from the vacation bounds, so changing one set leaves the other
    /// unchanged.
    /// </summary>
    public static class YearScheduleItemValidation
    {
        public const int MaxScheduleCodeLength = 2;
        public const int MaxScheduleDescriptionLength = 60;
        public const int MaxHtmlColorLength = 7;
    }
}
