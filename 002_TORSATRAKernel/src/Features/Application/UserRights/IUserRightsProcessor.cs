/*
 * Contract mirroring IUserRightsHandler, adding a cancellation token to each member and a user
 * context to most.
 */
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Application.UserRights;

public interface IUserRightsProcessor
{
    Task<Result<UserRightsContainerDto>> GetAsync(
        GetUserRightsCommand command,
        IUserContext userContext,
        CancellationToken ct);

    /// <summary>
    /// Has no employeeId, unlike IUserRightsHandler.HasRightAsync, so the only user it receives is
    /// userContext.
    /// </summary>
    Task<Result<bool>> HasRightAsync(
        string right,
        UserRightFlags flag,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result> SetAsync(
        SetUserRightsCommand command,
        IUserContext userContext,
        CancellationToken ct);

    /// <summary>
    /// Takes only a cancellation token, so it can be called without a user context.
    /// </summary>
    Task<Result<bool>> IsAdministratorRegistered(CancellationToken ct);

    Task<Result<bool>> ClearUserRightsAsync(
        ClearUserRightsCommand command,
        IUserContext userContext,
        CancellationToken ct);
}
