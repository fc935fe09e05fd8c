/*
 * Maps UserSettingsRecord to UserSettingsDto: ToDto for one loaded record, UserSettingToDto as a
 * query Select that Entity Framework can translate.
 */
namespace TORSATRA.Kernel.Features.Application.UserSettings;

public static class UserSettingsProjections
{
    public static UserSettingsDto ToDto(this UserSettingsRecord input)
    {
        return new UserSettingsDto(input.Theme, input.VacationScheduleWeeks, input.EmployeeScheduleWeeks);
    }

    public static IQueryable<UserSettingsDto> UserSettingToDto(this IQueryable<UserSettingsRecord> query)
    {
        return query.Select(s => new UserSettingsDto(s.Theme, s.VacationScheduleWeeks, s.EmployeeScheduleWeeks));
    }
}
