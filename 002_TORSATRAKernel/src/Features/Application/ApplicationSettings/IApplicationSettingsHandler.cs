/*
 * Contract to read application settings and to set settings, the license or ApplicationModules,
 * with each write returning a plain Result.
 */
using TORSATRA.Shared.General.Enumerations;
using FluentResults;

namespace TORSATRA.Kernel.Features.Application.ApplicationSettings;

public interface IApplicationSettingsHandler
{
    Task<Result<ApplicationSettingsDto>> GetAsync();

    Task<Result> SetSettingsAsync(SetSettingsCommand command);

    Task<Result> SetLicenseAsync(SetLicenseCommand command);

    Task<Result> SetModulesAsync(ApplicationModules modules);
}
