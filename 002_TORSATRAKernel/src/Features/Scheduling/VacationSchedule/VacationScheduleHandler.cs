/*
 * Routes the five vacation schedule commands to one shared VacationScheduleOperation, which comes
 * in through the constructor. Each HandleAsync only unpacks the command's fields into the matching
 * operation call and awaits it. Validation, messages and data access all live in the operation and
 * its extension methods, and the handler adds no checks of its own.
 */
using TORSATRA.Kernel.Infrastructures.FluentResult;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule;

[SuppressMessage("Maintainability", "CA1506:Avoid excessive class coupling")]
public partial class VacationScheduleHandler(VacationScheduleOperation operation) :
    IAsyncHandler<AddRangeVacationScheduleCommand, Result>,
    IAsyncHandler<RemoveVacationScheduleCommand, Result>,
    IAsyncHandler<GetRangeVacationScheduleByEmployeeCommand, Result<VacationScheduleDto[]>>,
    IAsyncHandler<GetRangeVacationScheduleByDepartmentCommand, Result<VacationScheduleDto[]>>,
    IAsyncHandler<RemoveRangeVacationScheduleCommand, Result>
{
    /// <summary>
    /// Adds one record per day from start to end inclusive, and stops at the first failed day.
    /// </summary>
    public async Task<Result> HandleAsync(AddRangeVacationScheduleCommand command, CancellationToken cancellationToken = default)
    => await operation.AddRangeAsync(command.StartTimestamp, command.EndTimestamp, command.EmployeeId, command.ScheduleTypeId, cancellationToken);

    public async Task<Result> HandleAsync(RemoveVacationScheduleCommand command, CancellationToken cancellationToken = default)
    => await operation.RemoveAsync(command.Timestamp, command.EmployeeId, cancellationToken);

    /// <summary>
    /// Removes each day in the range. Days removed before a failing day stay removed.
    /// </summary>
    public async Task<Result> HandleAsync(RemoveRangeVacationScheduleCommand command, CancellationToken cancellationToken = default)
    => await operation.RemoveRangeAsync(command.StartTimestamp, command.EndTimestamp, command.EmployeeId, cancellationToken);

    public async Task<Result<VacationScheduleDto[]>> HandleAsync(GetRangeVacationScheduleByEmployeeCommand command, CancellationToken cancellationToken = default)
    => await operation.GetRangeByEmployeeAsync(command.StartTimestamp, command.EndTimestamp, command.EmployeeId, cancellationToken);

    /// <summary>
    /// Returns the records of every employee in the matching department, not just one employee's.
    /// </summary>
    public async Task<Result<VacationScheduleDto[]>> HandleAsync(GetRangeVacationScheduleByDepartmentCommand command, CancellationToken cancellationToken = default)
    => await operation.GetRangeByDepartmentAsync(command.StartTimestamp, command.EndTimestamp, command.DepartmentId, cancellationToken);
}
