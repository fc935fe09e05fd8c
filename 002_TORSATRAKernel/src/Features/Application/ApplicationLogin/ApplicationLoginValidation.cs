/*
 * Length bounds for login: names have a minimum of 5 and a maximum of 20 characters, passwords a
 * minimum of 8 and a maximum of 25.
 */
namespace TORSATRA.Kernel.Features.Application.ApplicationLogin;

public static class ApplicationLoginValidation
{
    public const int MaxEmployeeUsernameLength = 20;
    public const int MaxEmployeePasswordLength = 25;
    public const int MinEmployeePasswordLength = 8;
    public const int MinEmployeeUsernameLength = 5;
}
