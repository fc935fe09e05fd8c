/*
 * Contract mirroring IApplicationSettingsHandler, adding the acting user context and a
 * cancellation token to every write.
 */
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Application.ApplicationSettings;

public interface IApplicationSettingsProcessor
{
    Task<Result> SetModulesAsync(
        ApplicationModules module,
        IUserContext userContext,
        CancellationToken ct);

    /// <summary>
    /// GetAsync takes neither a user context nor a cancellation token, unlike every other member
    /// here.
    /// </summary>
    Task<Result<ApplicationSettingsDto>> GetAsync();

    Task<Result> SetLicenseAsync(
        SetLicenseCommand command,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result> SetSettingsAsync(
        SetSettingsCommand command,
        IUserContext userContext,
        CancellationToken ct);
}
