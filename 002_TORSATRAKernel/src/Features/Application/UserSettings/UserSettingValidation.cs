/*
 * Maximum lengths: 25 characters for setting names and 255 for values.
 */
namespace TORSATRA.Kernel.Features.Application.UserSettings;

public static class UserSettingValidation
{
    public const int MaxSettingNameLength = 25;
    public const int MaxSettingValueLength = 255;
}
