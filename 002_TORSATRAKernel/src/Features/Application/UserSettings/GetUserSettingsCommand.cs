/*
 * Request carrying the employee id whose user settings are to be read.
 */
namespace TORSATRA.Kernel.Features.Application.UserSettings;

public record GetUserSettingsCommand(Guid EmployeeId);
