/*
 * Contract mirroring ISystemAdminHandler; export and import both also take the acting user context
 * and a cancellation token.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Application.SystemAdmin;

public interface ISystemAdminProcessor
{
    Task<Result<byte[]>> ExportDatabaseAsync(
        IUserContext userContext, CancellationToken ct);

    Task<Result> ImportDatabaseAsync(
        Stream uploadStream,
        IUserContext userContext,
        CancellationToken ct);
}
