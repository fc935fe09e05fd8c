/*
 * Holds the maximum lengths allowed for a schedule item's code, description and HTML color value.
 */
namespace TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems
{
    public static class EmployeeScheduleItemValidation
    {
        public const int MaxScheduleCodeLength = 2;
        public const int MaxScheduleDescriptionLength = 60;
        public const int MaxHtmlColorLength = 7;
    }
}
