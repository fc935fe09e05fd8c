/*
 * Inputs to ApplicationSettingsHandler's SetSettingsAsync and SetLicenseAsync, which validate them
 * before anything is stored.
 */
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Features.Application.ApplicationSettings;

public record SetSettingsCommand(string CompanyName, int ScheduleHoursDay, WeekDefinition WeekFormat);

public record SetLicenseCommand(string Owner, string LicenseKey);
