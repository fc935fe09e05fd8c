/*
 * Reads, checks, writes and deletes per-employee right entries, each made of a named right and a
 * set of flags, and keeps each employee's read result in a shared in-memory cache. GetAsync loads
 * an employee's rights from the cache or the database and caches any non-empty result.
 * HasRightAsync builds on GetAsync, but only after two global switches in the application settings
 * context allow it. SetAsync and ClearUserRightsAsync change the database and then drop the
 * employee's cache entry, so the next read reloads it. IsAdministratorRegistered looks for any
 * SystemAdmin flag on the application-settings right and, if it finds one, switches user rights on
 * in the shared settings context that HasRightAsync reads.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Application.UserRights;

public class UserRightsHandler : IUserRightsHandler
{
    private readonly ApplicationDbContext _dbContext;
    /// <summary>
    /// Supplies the license and enable switches that HasRightAsync reads; IsAdministratorRegistered
    /// writes the enable switch.
    /// </summary>
    private readonly IApplicationSettingsContext _appContext;
    /// <summary>
    /// Keys have the form UserRights_{employee id} and are used by GetAsync, SetAsync and
    /// ClearUserRightsAsync alike.
    /// </summary>
    private readonly IMemoryCache _cache;
    private readonly ILogger<IUserRightsHandler> _logger;

    public UserRightsHandler(ApplicationDbContext dbContext, IMemoryCache cache,
        IApplicationSettingsContext appContext, ILogger<IUserRightsHandler> logger)
    {
        _dbContext = dbContext;
        _cache = cache;
        _appContext = appContext;
        _logger = logger;
    }

    /// <summary>
    /// Returns the employee's rights as a container. It fails with a validation error for an empty
    /// id, and with an exception error, after logging, if the cache or the database throws.
    /// </summary>
    public async Task<Result<UserRightsContainerDto>> GetAsync(GetUserRightsCommand command)
    {
        // ------------------------
        // Quick Validation
        // ------------------------

        if (command.EmployeeId == Guid.Empty)
        {
            return Result.Fail(
                ApplicationError.ValidationError("UserRights.EmployeeId.Missing"));
        }

        try
        {
            // SetAsync and ClearUserRightsAsync build the same key format, and all three must
            // match or invalidation misses the entry.
            var cacheKey = $"UserRights_{command.EmployeeId}";

            // ------------------------
            // Look-Up in cache
            // ------------------------

            if (_cache.TryGetValue(cacheKey, out UserRightsContainerDto? value))
            {
                // A cache hit skips the database entirely, so rows changed by any other means stay
                // invisible until the entry expires.
                return Result.Ok(value!);
            }

            // ------------------------
            // No positive result in cache... Search the database!
            // ------------------------

            var rights = await _dbContext
                .UserRights
                .AsNoTracking()
                .Where(b => b.EmployeeId == command.EmployeeId)
                .UserRightToDto()
                .ToListAsync();

            // An employee with no rows gets an empty container that is not cached, so every such
            // call reaches the database again.
            if (rights == null || rights.Count == 0)
            {
                return Result.Ok(new UserRightsContainerDto([]));
            }

            // ------------------------
            // Map the database records into the matching projection and cache the result
            // ------------------------

            var result = UserRightsProjections.ToDto(rights);
            // The entry expires after 2 minutes without a read, and in any case 5 minutes after it
            // was set; for example, set at minute 0 and read at minutes 1, 2.5 and 4, it still
            // expires at minute 5.
            var entryOptions = new MemoryCacheEntryOptions()
                .SetAbsoluteExpiration(TimeSpan.FromMinutes(5))
                .SetSlidingExpiration(TimeSpan.FromMinutes(2));

            _cache.Set(cacheKey, result, entryOptions);

            return Result.Ok(result);
        }
        catch (Exception exception)
        {
            // The exception is logged here and only a generic error reaches the caller.
            _logger.LogError(exception, "Exception detected while reading user rights");
            return Result.Fail(
                ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Answers whether the employee holds the given flag on the named right. It returns false when
    /// the right has no entry, and a failure when GetAsync fails or anything throws. HasFlag needs
    /// every bit of flag to be set on the first matching entry: a flag combining two bits fails if
    /// only one is held, and a flag of value 0 always passes.
    /// </summary>
    public async Task<Result<bool>> HasRightAsync(Guid employeeId, string right, UserRightFlags flag)
    {
        try
        {
            // ------------------------
            // Only use user rights on paid licenses
            // ------------------------

            if (!_appContext.LicenseInfo.IsPaidLicense)
            {
                // Unpaid licenses grant every right; the bool converts implicitly to a successful
                // Result<bool>.
                return true;
            }

            // ------------------------
            // Only use user rights when administration password was activated
            // ------------------------

            if (!_appContext.UserRightsEnabled)
            {
                // IsAdministratorRegistered turns this switch on once an administrator exists;
                // until then every check passes.
                return true;
            }

            // ------------------------
            // Get the rights for the current employee and check a specific right
            // ------------------------

            var userRights = await GetAsync(new (employeeId));

            if (userRights.IsFailed)
            {
                // Errors from GetAsync pass through unchanged, including the validation error for
                // an empty employee id.
                return Result.Fail(userRights.Errors);
            }

            // ------------------------
            // First see if the right is defined...
            // ------------------------

            if (!userRights.Value.UserRights.Any(x => x.Right == right))
            {
                // A right with no entry means no access, not a failure.
                return false;
            }

            // ------------------------
            // If yes, check the flags!
            // ------------------------

            return userRights.Value.UserRights
                .Where(x => x.Right == right)
                .First().Flags
                .HasFlag(flag);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while reading user rights");
            return Result.Fail(
                ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Inserts or updates the entry for this employee and right pair, after checking that the id is
    /// non-empty and that the employee row exists.
    /// </summary>
    public async Task<Result> SetAsync(SetUserRightsCommand command)
    {
        // ------------------------
        // Quick Validation
        // ------------------------

        if (command.EmployeeId == Guid.Empty)
        {
            return Result.Fail(
                ApplicationError.ValidationError("UserRights.EmployeeId.Missing"));
        }

        // Prevents storing a right for an employee id that has no employee row.
        var employeeExists = await _dbContext
            .Employees
            .AnyAsync(p => p.Id == command.EmployeeId);

        if (!employeeExists)
        {
            return Result.Fail(
                ApplicationError.ValidationError("UserRights.EmployeeId.Invalid"));
        }

        try
        {
            // ------------------------
            // Insert or Update: Search for existing user right
            // ------------------------

            var result = await _dbContext.UserRights
                .Where(b => b.EmployeeId == command.EmployeeId && b.Right == command.Right)
                .FirstOrDefaultAsync();

            // ------------------------
            // If not exist, insert new user right
            // ------------------------

            if (result == null)
            {
                // A new entry takes the command's flags as given and does not affect the
                // employee's other rights.
                var userRights = new UserRightsRecord()
                {
                    EmployeeId = command.EmployeeId,
                    Right = command.Right,
                    Flags = command.Flags
                };

                await _dbContext.AddAsync(userRights);
                await _dbContext.SaveChangesAsync();
            }

            // ------------------------
            // If exists, update user right
            // ------------------------

            else
            {
                // Flags are replaced, not combined, so setting a subset removes any flags that are
                // not listed.
                result.Flags = command.Flags;

                // The entity is already tracked from the query above; Update marks it modified,
                // and SaveChangesAsync writes the new flags.
                _dbContext.Update(result);
                await _dbContext.SaveChangesAsync();
            }

            // ------------------------
            // Remove the cache entry
            // ------------------------

            var cacheKey = $"UserRights_{command.EmployeeId}";
            // Runs only after a successful save; if the write throws, this step is skipped and the
            // old cached rights stay in place.
            _cache.Remove(cacheKey);

            return Result.Ok();

        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while setting user right");
            return Result.Fail(
                ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Counts ADMIN flags on the application-settings right across all employees. It reports true,
    /// and turns rights on, when at least one exists.
    /// </summary>
    public async Task<Result<bool>> IsAdministratorRegistered()
    {
        try
        {
            // Loads only the rows for the application-settings right, projected to Right and
            // Flags.
            var rights = await _dbContext
                .UserRights
                .AsNoTracking()
                .Where(b => b.Right == UserRightsConstants.ApplicationSettings)
                .UserRightToDto()
                .ToListAsync();

            if (rights == null || rights.Count == 0)
            {
                // Without such rows there is no administrator, and the enable switch is left as it
                // is.
                return false;
            }

            // ------------------------
            // Check how many ADMIN entries are on this record...
            // ------------------------

            var admins = 0;

            foreach (var right in rights)
            {
                // The Right test repeats the query filter, so every loaded row passes it and only
                // the SystemAdmin bit decides.
                if (right.Flags.HasFlag(UserRightFlags.SystemAdmin) && 
                    right.Right == UserRightsConstants.ApplicationSettings)
                {
                    admins++;
                }
            }

            // One admin is enough to enable rights. Nothing here ever disables them.
            if (admins > 0)
            {
                // This switch lives in the shared settings context, so from here on HasRightAsync
                // enforces rights for every employee.
                _appContext.SetUserRightsEnabled();
            }

            return Result.Ok(admins > 0);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while checking for administrator");
            return Result.Fail(
                ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Deletes all entries of one employee and returns true even when there were none.
    /// </summary>
    public async Task<Result<bool>> ClearUserRightsAsync(ClearUserRightsCommand command)
    {
        // ------------------------
        // Quick Validation
        // ------------------------

        if (command.EmployeeId == Guid.Empty)
        {
            return Result.Fail(
                ApplicationError.ValidationError("UserRights.EmployeeId.Missing"));
        }

        try
        {
            // ------------------------
            // Clean the user cache
            // ------------------------

            var cacheKey = $"UserRights_{command.EmployeeId}";
            // Drops the employee's cached container first, whatever the delete below then does.
            if (_cache.TryGetValue(cacheKey, out UserRightsContainerDto? value))
            {
                _cache.Remove(cacheKey);
            }

            // ------------------------
            // Search for existing user rights
            // ------------------------

            var result = await _dbContext.UserRights
                .Where(a=>a.EmployeeId == command.EmployeeId)
                .ToListAsync();

            // SaveChangesAsync runs only when rows were found, so clearing an employee with no
            // rights writes nothing.
            if (result != null && result.Count > 0)
            {
                _dbContext.UserRights.RemoveRange(result);
                await _dbContext.SaveChangesAsync();
            }

            return Result.Ok(true);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while clearing user rights");
            return Result.Fail(
                ApplicationError.ExceptionDetected());
        }
    }
}
