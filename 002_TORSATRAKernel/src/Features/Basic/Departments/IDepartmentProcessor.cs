/*
 * Contract mirroring IDepartmentHandler, adding the acting user context and a cancellation token
 * to each operation.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Departments;

public interface IDepartmentProcessor
{
    Task<Result<DepartmentDto>> AddAsync(
        AddDepartmentCommand command,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result<DepartmentDto>> EditAsync(
        EditDepartmentCommand command,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result> RemoveAsync(
        Guid id,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result<DepartmentDto>> GetAsync(
        Guid id,
        IUserContext userContext,
        CancellationToken ct);

    /// <summary>
    /// Keeps the handler's GetDepartmentRecordsCommand, so listing departments carries a command,
    /// unlike listing branches or calculation periods.
    /// </summary>
    Task<Result<List<DepartmentDto>>> GetAllAsync(
        GetDepartmentRecordsCommand command,
        IUserContext userContext,
        CancellationToken ct);
}
