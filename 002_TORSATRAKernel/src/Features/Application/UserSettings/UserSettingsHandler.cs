/*
 * Reads and writes an employee's settings row through ApplicationDbContext and reports outcomes as
 * FluentResults values instead of throwing. GetAsync projects the stored row to a UserSettingsDto
 * or falls back to defaults; SetAsync inserts the row on first save and updates it afterwards.
 * Database exceptions inside the try blocks are logged and turned into
 * ApplicationError.ExceptionDetected failures.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Application.UserSettings;

public class UserSettingsHandler : IUserSettingsHandler
{
    private readonly ApplicationDbContext _dbContext;
    private readonly ILogger<IUserSettingsHandler> _logger;

    public UserSettingsHandler(
        ApplicationDbContext dbContext,
        ILogger<IUserSettingsHandler> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }

    public async Task<Result<UserSettingsDto>> GetAsync(GetUserSettingsCommand command)
    {
        // An empty Guid is rejected before any query, so callers get a validation error code
        // rather than an empty result.
        if (command.EmployeeId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError("UserSettings.EmployeeId.Missing"));

        try
        {
            // AsNoTracking suits this read-only path; the projection makes the query select only
            // the three DTO columns.
            var output = await _dbContext.UserSettings
                .AsNoTracking()
                .Where(b => b.EmployeeId == command.EmployeeId)
                .UserSettingToDto()
                .FirstOrDefaultAsync();

            // With no stored row the caller still gets settings: these values equal
            // UserSettingsRecord's property defaults.
            if (output == null) 
                return Result.Ok(new UserSettingsDto("material-base", 9, 8));

            return Result.Ok(output);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception detected while reading user settings");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result> SetAsync(SetUserSettingsCommand command)
    {
        if (command.EmployeeId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError("UserSettings.EmployeeId.Missing"));

        // This existence check runs before the try block, so an exception from it is not converted
        // into a failed Result.
        var employeeValid = await _dbContext.Employees.AnyAsync(p => p.Id == command.EmployeeId);
        if (!employeeValid)
            return Result.Fail(ApplicationError.ValidationError("UserSettings.EmployeeId.Invalid"));

        try
        {
            // Tracked query, unlike GetAsync, so the changes below are detected; FirstOrDefault
            // picks the first row if several match.
            var existingSetting = await _dbContext.UserSettings
                .Where(b => b.EmployeeId == command.EmployeeId)
                .FirstOrDefaultAsync();

            if (existingSetting == null)
            {
                var newSetting = new UserSettingsRecord()
                {
                    EmployeeId = command.EmployeeId,
                    Theme = command.Theme,
                    VacationScheduleWeeks = command.VacationScheduleWeeks,
                    EmployeeScheduleWeeks = command.EmployeeScheduleWeeks
                };

                await _dbContext.AddAsync(newSetting);
                await _dbContext.SaveChangesAsync();
            }
            else
            {
                existingSetting.Theme = command.Theme;
                existingSetting.VacationScheduleWeeks = command.VacationScheduleWeeks;
                existingSetting.EmployeeScheduleWeeks = command.EmployeeScheduleWeeks;

                _dbContext.Update(existingSetting);
                await _dbContext.SaveChangesAsync();
            }

            return Result.Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception detected while setting user settings");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
