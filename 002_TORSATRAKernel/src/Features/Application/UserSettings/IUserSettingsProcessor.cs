/*
 * Contract mirroring IUserSettingsHandler; both get and set also take the acting user context and
 * a cancellation token.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Application.UserSettings;

public interface IUserSettingsProcessor
{
    Task<Result<UserSettingsDto>> GetAsync(
        GetUserSettingsCommand command,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result> SetAsync(
        SetUserSettingsCommand command,
        IUserContext userContext,
        CancellationToken ct);
}
