/*
 * Contract to read, check, set and clear user rights, and to ask whether an administrator is
 * registered.
 */
using TORSATRA.Shared.General.Enumerations;
using FluentResults;

namespace TORSATRA.Kernel.Features.Application.UserRights;

public interface IUserRightsHandler
{
    Task<Result<UserRightsContainerDto>> GetAsync(GetUserRightsCommand command);

    /// <summary>
    /// Takes an employeeId directly instead of a command object, unlike the other members that take
    /// arguments.
    /// </summary>
    Task<Result<bool>> HasRightAsync(Guid employeeId, string right, UserRightFlags flag);

    Task<Result> SetAsync(SetUserRightsCommand command);

    Task<Result<bool>> IsAdministratorRegistered();

    Task<Result<bool>> ClearUserRightsAsync(ClearUserRightsCommand command);
}
