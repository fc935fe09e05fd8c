/*
 * Contract that gets and sets a user's settings through command objects.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Application.UserSettings;

public interface IUserSettingsHandler
{
    Task<Result<UserSettingsDto>> GetAsync(GetUserSettingsCommand command);

    Task<Result> SetAsync(SetUserSettingsCommand command);
}
