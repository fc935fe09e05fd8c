/*
 * Contract mirroring IBranchHandler, adding the acting user context and a cancellation token to
 * each of its five operations.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Branches;

public interface IBranchProcessor
{
    Task<Result<BranchDto>> AddAsync(
        AddBranchCommand command,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result<BranchDto>> EditAsync(
        EditBranchCommand command,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result<List<BranchDto>>> GetAllAsync(
        IUserContext userContext, CancellationToken ct);

    Task<Result<BranchDto>> GetAsync(
        Guid id,
        IUserContext userContext,
        CancellationToken ct);

    /// <summary>
    /// RemoveAsync returns a plain Result with no value, as the handler does.
    /// </summary>
    Task<Result> RemoveAsync(
        Guid id,
        IUserContext userContext,
        CancellationToken ct);
}
