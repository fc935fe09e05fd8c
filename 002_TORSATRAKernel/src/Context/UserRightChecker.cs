/*
 * Answers whether an employee holds a named right with a given flag, reading rights from the
 * database and caching them per employee. Checks run in a fixed order: an unpaid license grants
 * everything, an unknown right name throws, disabled rights grant everything, and only then do the
 * cached or loaded rights decide.
 */
using TORSATRA.Kernel.Features.Application.UserRights;
using TORSATRA.Shared.General;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using Microsoft.EntityFrameworkCore;

using Microsoft.Extensions.Caching.Memory;

namespace TORSATRA.Kernel.Context;

public class UserRightChecker : IUserRightChecker
{
    private readonly ApplicationDbContext _dbContext;
    private readonly IApplicationSettingsContext _appContext;
    private readonly IMemoryCache _cache;

    public UserRightChecker(ApplicationDbContext dbContext, IMemoryCache cache, IApplicationSettingsContext appContext)
    {
        _dbContext = dbContext;
        _cache = cache;
        _appContext = appContext;
    }

    public bool HasRight(IUserContext user, string rightName, UserRightFlags flag)
    {
        // Because this check comes first, an unknown right name is not rejected under an unpaid
        // license.
        if (!_appContext.LicenseInfo.IsPaidLicense)
        {
            return true;
        }

        if (!UserRightsConstants.UserRightsModel.ContainsKey(rightName))
        {
            throw new Exception(ExceptionMessages.UnknownUserRight);
        }

        if (!_appContext.UserRightsEnabled)
        {
            return true;
        }

        // The key holds only the employee id, so one entry covers every right of that employee.
        string cacheKey = $"UserRights_{user.EmployeeId}";

        if (_cache.TryGetValue(cacheKey, out UserRightsContainerDto? userRightsCache) && userRightsCache != null)
        {
            var userRightCache = userRightsCache.UserRights.Where(c => c.Right == rightName).FirstOrDefault();
            if (userRightCache == null)
            {
                return false;
            }

            // HasFlag is true only when every bit of flag is set in the stored flags.
            return userRightCache.Flags.HasFlag(flag);
        }

        var userRights = UserRightsProjections.UserRightToDto(_dbContext
            .UserRights
            .AsNoTracking()
            .Where(b => b.EmployeeId == user.EmployeeId))
            .ToList();

        // An employee with no rights rows is denied and nothing is cached, so each later call
        // queries again.
        if (userRights == null || userRights.Count == 0)
        {
            return false;
        }

        UserRightsContainerDto userRightsContainer = new(userRights.ToArray());

        // The entry expires after 2 minutes without access and after 5 minutes at most even while
        // in use, so rights changed in the database can take that long to take effect.
        var cacheOptions = new MemoryCacheEntryOptions()
            .SetAbsoluteExpiration(TimeSpan.FromMinutes(5))
            .SetSlidingExpiration(TimeSpan.FromMinutes(2));

        _cache.Set(cacheKey, userRightsContainer, cacheOptions);

        var userRight = userRightsContainer.UserRights.Where(c => c.Right == rightName).FirstOrDefault();
        if (userRight == null)
        {
            return false;
        }
        return userRight.Flags.HasFlag(flag);
    }
}
