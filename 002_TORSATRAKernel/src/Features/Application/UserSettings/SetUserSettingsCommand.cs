/*
 * Request carrying an employee id plus new theme and schedule-week values.
 */
namespace TORSATRA.Kernel.Features.Application.UserSettings;

public record SetUserSettingsCommand(Guid EmployeeId, string Theme, int VacationScheduleWeeks, int EmployeeScheduleWeeks);
