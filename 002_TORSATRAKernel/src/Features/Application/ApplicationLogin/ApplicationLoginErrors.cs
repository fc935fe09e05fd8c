/*
 * Error code strings for the login feature, each shaped as feature, field and problem. They cover
 * missing, invalid, too-long and too-short values, plus a bare not-found code.
 */
namespace TORSATRA.Kernel.Features.Application.ApplicationLogin;

public static class ApplicationLoginErrors
{
    public const string MagicGuidMissing = "ApplicationLogin.MagicGuid.Missing";
    public const string EmployeeIdMissing = "ApplicationLogin.EmployeeId.Missing";
    public const string LoginnameMissing = "ApplicationLogin.LoginName.Missing";
    public const string PasswordMissing = "ApplicationLogin.Password.Missing";

    public const string MagicGuidInvalid = "ApplicationLogin.MagicGuid.Invalid";
    public const string EmployeeIdInvalid = "ApplicationLogin.EmployeeId.Invalid";

    /// <summary>
    /// Constant names put Invalid first, while the string values keep the field-then-Invalid order
    /// of the other codes.
    /// </summary>
    public const string InvalidPassword = "ApplicationLogin.Password.Invalid";
    public const string InvalidLoginCredentials = "ApplicationLogin.LoginCredentials.Invalid";

    /// <summary>
    /// The length codes pair with the bounds in ApplicationLoginValidation.
    /// </summary>
    public const string LoginnameTooLong = "ApplicationLogin.LoginName.TooLong";
    public const string PasswordTooLong = "ApplicationLogin.Password.TooLong";
    public const string LoginnameTooShort = "ApplicationLogin.LoginName.TooShort";
    public const string PasswordTooShort = "ApplicationLogin.Password.TooShort";

    public const string NotFound = "ApplicationLogin.NotFound";
}
