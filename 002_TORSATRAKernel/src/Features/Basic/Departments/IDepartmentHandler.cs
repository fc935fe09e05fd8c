/*
 * Contract for department add, edit, remove and get by id; unlike branches, getting all takes a
 * GetDepartmentRecordsCommand.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Departments;

public interface IDepartmentHandler
{
    Task<Result<DepartmentDto>> AddAsync(AddDepartmentCommand command);

    Task<Result<DepartmentDto>> EditAsync(EditDepartmentCommand command);

    Task<Result> RemoveAsync(Guid id);

    Task<Result<DepartmentDto>> GetAsync(Guid id);

    Task<Result<List<DepartmentDto>>> GetAllAsync(GetDepartmentRecordsCommand command);
}
