/*
 * Writes audit entries through a Serilog logger, attaching the acting employee's id and name as
 * context properties to an Information event that carries the action text.
 */
using TORSATRA.Shared.General.Interfaces;

using Serilog;

namespace TORSATRA.Kernel.Context;

public class AuditLoggerContext : IAuditLogger
{
    private readonly ILogger _auditLogger;

    public AuditLoggerContext(ILogger auditLogger)
    {
        _auditLogger = auditLogger;
    }

    public void LogAction(IUserContext? user, string action)
    {
        // A null user still produces an entry, with fixed values in both properties.
        if (user == null)
        {
            _auditLogger.ForContext("EmployeeId", "xxxxx").ForContext("EmployeeName", "xxxxxx").Information("Action: {Action}", action);            
        }
        else
        {
            _auditLogger.ForContext("EmployeeId", user.EmployeeId).ForContext("EmployeeName", user.EmployeeName).Information("Action: {Action}", action);
        }
    }
}
