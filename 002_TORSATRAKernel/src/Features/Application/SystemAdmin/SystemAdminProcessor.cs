/*
 * Guards database export and import. Both need the SystemAdmin flag on the ApplicationSettings
 * right, and a refused caller gets Common.RightsConflict before the handler runs. Export audits
 * the size of the exported bytes. Import audits only that it happened, with no size or content.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Application.SystemAdmin;

/// <summary>
/// Checks user rights, writes debug logs and records successful exports and imports in the audit
/// trail, then passes the call to ISystemAdminHandler.
/// </summary>
public class SystemAdminProcessor : ISystemAdminProcessor
{
    private readonly ISystemAdminHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<ISystemAdminProcessor> _logger;

    public SystemAdminProcessor(ISystemAdminHandler handler, IUserRightChecker rightChecker,
        IAuditLogger auditLogger, ILogger<ISystemAdminProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    public async Task<Result<byte[]>> ExportDatabaseAsync(IUserContext userContext, CancellationToken ct)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.ApplicationSettings, UserRightFlags.SystemAdmin))
            return Result.Fail("Common.RightsConflict");

        _logger.LogDebug("Executing ExportDatabaseAsync()");
        // result.Value is read only on the success branch, because FluentResults throws when Value
        // is read from a failed result. A 2048-byte export is audited as "Exported database; 2048
        // bytes".
        var result = await _handler.ExportDatabaseAsync();
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        else
            _auditLogger.LogAction(userContext, $"Exported database; {result.Value.Length} bytes");
        return result;
    }

    public async Task<Result> ImportDatabaseAsync(Stream uploadStream, IUserContext userContext, CancellationToken ct)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.ApplicationSettings, UserRightFlags.SystemAdmin))
            return Result.Fail("Common.RightsConflict");

        _logger.LogDebug("Executing ImportDatabaseAsync()");
        // The upload stream is handed over as it is; this method neither reads, rewinds nor
        // disposes it.
        var result = await _handler.ImportDatabaseAsync(uploadStream);
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        else
            _auditLogger.LogAction(userContext, "Imported database");
        return result;
    }
}
