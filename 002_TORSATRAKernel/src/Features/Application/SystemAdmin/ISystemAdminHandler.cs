/*
 * Contract that exports the database as a byte array and imports it from a stream.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Application.SystemAdmin;

public interface ISystemAdminHandler
{
    Task<Result<byte[]>> ExportDatabaseAsync();

    Task<Result> ImportDatabaseAsync(Stream uploadStream);
}
