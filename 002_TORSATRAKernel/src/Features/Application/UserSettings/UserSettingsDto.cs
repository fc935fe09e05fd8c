/*
 * Theme and the two schedule week counts returned to callers.
 */
namespace TORSATRA.Kernel.Features.Application.UserSettings;

public record UserSettingsDto(
    string Theme,
    int VacationScheduleWeeks,
    int EmployeeScheduleWeeks);
