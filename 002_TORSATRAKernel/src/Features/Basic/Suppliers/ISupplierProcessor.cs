/*
 * Mirrors the supplier handler contract, with the user context and a cancellation token added to
 * every method. Removal and single reads are keyed by the supplier's Guid id.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Suppliers
{
    public interface ISupplierProcessor
    {
        Task<Result<SupplierDto>> AddAsync(AddSupplierCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<SupplierDto>> EditAsync(EditSupplierCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct);

        Task<Result<SupplierDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        Task<Result<List<SupplierDto>>> GetAllAsync(GetSupplierRecordsCommand command, IUserContext userContext, CancellationToken ct);
    }
}
