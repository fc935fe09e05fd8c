/*
 * Contract for calculation period add, edit, remove, get by id and get all, with add and edit
 * returning a CalculationPeriodDto.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public interface ICalculationPeriodHandler
{
    Task<Result<CalculationPeriodDto>> AddAsync(AddCalculationPeriodCommand command);

    Task<Result<CalculationPeriodDto>> EditAsync(EditCalculationPeriodCommand command);

    Task<Result> RemoveAsync(Guid id);

    Task<Result<CalculationPeriodDto>> GetAsync(Guid id);

    Task<Result<List<CalculationPeriodDto>>> GetAllAsync();
}
