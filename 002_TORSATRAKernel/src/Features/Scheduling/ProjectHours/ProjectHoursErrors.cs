/*
 * Collects the error code strings for project hours records, in the pattern
 * KernelError.ProjectHours, then the field, then the failure kind. The project, calculation period
 * and department ids each have a Missing and an Invalid code, alongside codes for hours, dates,
 * duplicates and records that are not found.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours
{
    public static class ProjectHoursErrors
    {
        public const string ProjectHoursIdMissing = "KernelError.ProjectHours.Id.Missing";
        public const string ProjectIdMissing = "KernelError.ProjectHours.ProjectId.Missing";
        public const string CalculationPeriodIdMissing = "KernelError.ProjectHours.CalculationPeriodId.Missing";
        public const string DepartmentIdMissing = "KernelError.ProjectHours.DepartmentId.Missing";

        public const string ProjectIdInvalid = "KernelError.ProjectHours.ProjectId.Invalid";
        public const string CalculationPeriodIdInvalid = "KernelError.ProjectHours.CalculationPeriodId.Invalid";
        public const string DepartmentIdInvalid = "KernelError.ProjectHours.DepartmentId.Invalid";

        public const string InvalidHours = "KernelError.ProjectHours.Hours.Invalid";
        public const string InvalidStartDate = "KernelError.ProjectHours.Date.Invalid";
        /// <summary>
        /// SwappedDates is reported as Dates.Invalid, a code for the pair of dates rather than one
        /// date alone.
        /// </summary>
        public const string SwappedDates = "KernelError.ProjectHours.Dates.Invalid";

        /// <summary>
        /// Duplicate and NotFound carry no field segment, so they describe the record as a whole.
        /// </summary>
        public const string Duplicate = "KernelError.ProjectHours.Duplicate";
        public const string NotFound = "KernelError.ProjectHours.NotFound";
    }
}
