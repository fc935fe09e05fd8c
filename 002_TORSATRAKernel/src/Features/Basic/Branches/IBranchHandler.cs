/*
 * Contract for branch add, edit, remove, get by id and get all, with add and edit returning a
 * BranchDto.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Branches;

public interface IBranchHandler
{
    Task<Result<BranchDto>> AddAsync(AddBranchCommand command);

    Task<Result<BranchDto>> EditAsync(EditBranchCommand command);

    Task<Result> RemoveAsync(Guid id);

    Task<Result<BranchDto>> GetAsync(Guid id);

    Task<Result<List<BranchDto>>> GetAllAsync();
}
