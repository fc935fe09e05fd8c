/*
 * Holds the maximum lengths allowed for a project code and a project name.
 */
namespace TORSATRA.Kernel.Features.Basic.Projects
{
    public static class ProjectValidation
    {
        public const int MaxProjectCodeLength = 15;
        public const int MaxProjectNameLength = 60;
    }
}
