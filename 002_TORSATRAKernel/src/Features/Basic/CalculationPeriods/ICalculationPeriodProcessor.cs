/*
 * Contract mirroring ICalculationPeriodHandler; every operation also takes the acting user context
 * and a cancellation token.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public interface ICalculationPeriodProcessor
{
    Task<Result<CalculationPeriodDto>> AddAsync(
        AddCalculationPeriodCommand command,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result<CalculationPeriodDto>> EditAsync(
        EditCalculationPeriodCommand command,
        IUserContext userContext,
        CancellationToken ct);

    /// <summary>
    /// Remove yields a Result without a value, so success carries no data.
    /// </summary>
    Task<Result> RemoveAsync(
        Guid id,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result<CalculationPeriodDto>> GetAsync(
        Guid id,
        IUserContext userContext,
        CancellationToken ct);

    Task<Result<List<CalculationPeriodDto>>> GetAllAsync(
        IUserContext userContext, CancellationToken ct);
}
