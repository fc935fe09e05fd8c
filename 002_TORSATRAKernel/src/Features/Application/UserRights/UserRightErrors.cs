/*
 * Error code strings for the user rights feature: a missing or invalid employee id.
 */
namespace TORSATRA.Kernel.Features.Application.UserRights;

public static class UserRightErrors
{
    public const string EmployeeIdMissing = "UserRights.EmployeeId.Missing";

    public const string EmployeeIdInvalid = "UserRights.EmployeeId.Invalid";
}
