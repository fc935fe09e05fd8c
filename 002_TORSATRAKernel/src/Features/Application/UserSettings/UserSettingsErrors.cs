/*
 * Error code strings for user settings: a missing or invalid employee id, a missing setting name,
 * and over-long names or values.
 */
namespace TORSATRA.Kernel.Features.Application.UserSettings;

public static class UserSettingsErrors
{
    public const string EmployeeIdMissing = "UserSettings.EmployeeId.Missing";
    public const string SettingNameMissing = "UserSettings.SettingName.Missing";

    public const string EmployeeIdInvalid = "UserSettings.EmployeeId.Invalid";

    /// <summary>
    /// These pair with the limits in UserSettingValidation; a value has no missing code, only a
    /// too-long one.
    /// </summary>
    public const string SettingNameTooLong = "UserSettings.SettingName.TooLong";
    public const string SettingValueTooLong = "UserSettings.SettingValue.TooLong";
}
