/*
 * Contract for login operations, each taking only a command object, or nothing when listing
 * authorized users. IApplicationLoginProcessor repeats the same operations with a cancellation
 * token and, for most of them, a user context.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Application.ApplicationLogin;

public interface IApplicationLoginHandler
{
    Task<Result<string>> CreateMagicGuidAsync(CreateMagicGuidCommand command);

    Task<Result> SetByMagicGuidAsync(SetByMagicGuidCommand command);

    Task<Result<bool>> CheckMagicGuid(CheckMagicGuidCommand command);

    Task<Result<LoginDto>> LoginAsync(LoginCommand command);

    Task<Result<List<UserLoginRecordDto>>> GetAuthorizedUsersAsync();

    Task<Result<bool>> RemoveLoginCredentialsAsync(RemoveLoginCredentialsCommand command);

    Task<Result<bool>> IsUserLoginEnabledAsync(CanUserLoginCommand command);
}
