/*
 * Holds the maximum lengths allowed for an employee code and an employee name.
 */
namespace TORSATRA.Kernel.Features.Basic.Employees
{
    public static class EmployeeValidation
    {
        public const int MaxEmployeeCodeLength = 5;
        public const int MaxEmployeeNameLength = 60;
    }
}
