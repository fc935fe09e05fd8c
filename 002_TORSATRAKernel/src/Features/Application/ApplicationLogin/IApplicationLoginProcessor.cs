/*
 * Contract mirroring IApplicationLoginHandler's operations, each with a CancellationToken. Only
 * magic-guid creation, listing authorized users, removing credentials and the login-enabled check
 * also receive an IUserContext.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Application.ApplicationLogin;

public interface IApplicationLoginProcessor
{
    /// <summary>
    /// Creating a magic guid needs a user context, unlike checking it or setting by it.
    /// </summary>
    Task<Result<string>> CreateMagicGuidAsync(
        CreateMagicGuidCommand command,
        IUserContext userContext,
        CancellationToken ct);

    /// <summary>
    /// CheckMagicGuid, SetByMagicGuidAsync and LoginAsync take no IUserContext, so no user context
    /// is required to call them.
    /// </summary>
    Task<Result<bool>> CheckMagicGuid(
        CheckMagicGuidCommand command,
        CancellationToken ct);

    Task<Result> SetByMagicGuidAsync(
        SetByMagicGuidCommand command,
        CancellationToken ct);

    Task<Result<LoginDto>> LoginAsync(LoginCommand command, CancellationToken ct);

    Task<Result<List<UserLoginRecordDto>>> GetAuthorizedUsersAsync(
        IUserContext userContext, CancellationToken ct);

    Task<Result<bool>> RemoveLoginCredentialsAsync(
        RemoveLoginCredentialsCommand command,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result<bool>> IsUserLoginEnabledAsync(
        CanUserLoginCommand command,
        IUserContext userContext,
        CancellationToken ct);
}
