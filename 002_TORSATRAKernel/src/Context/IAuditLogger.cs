/*
 * Contract that records a named action against the acting user's context.
 */
using TORSATRA.Shared.General.Interfaces;

namespace TORSATRA.Kernel.Context;

public interface IAuditLogger
{
    void LogAction(IUserContext user, string action);
}
