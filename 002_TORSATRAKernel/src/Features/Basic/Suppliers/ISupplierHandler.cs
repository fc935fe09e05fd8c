/*
 * Declares supplier add, edit, remove, single read and list operations, each called with only a
 * command or an id and returning a FluentResults result.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Suppliers
{
    public interface ISupplierHandler
    {
        Task<Result<SupplierDto>> AddAsync(AddSupplierCommand command);
        Task<Result<SupplierDto>> EditAsync(EditSupplierCommand command);
        Task<Result> RemoveAsync(Guid id);

        Task<Result<SupplierDto>> GetAsync(Guid id);
        Task<Result<List<SupplierDto>>> GetAllAsync(GetSupplierRecordsCommand command);
    }
}
