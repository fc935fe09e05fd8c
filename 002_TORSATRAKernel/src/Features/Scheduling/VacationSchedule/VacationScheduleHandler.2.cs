/*
 * Adds, lists and removes per-day vacation records for employees through Entity Framework, and
 * reports every outcome as a FluentResults Result. The single-day add and remove methods build a
 * one-day range command and delegate to the range methods, so the range methods hold the shared
 * validation and database work. Every public method rejects a start date before 1 January 2024.
 * The range and query methods also check ids and confirm that the referenced rows exist, then run
 * their database work inside a try block that logs any exception and returns a generic exception
 * error.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule
{
    public class VacationScheduleHandler : IVacationScheduleHandler
    {
        /// <summary>
        /// Every method uses this context. AddRangeAsync and RemoveRangeAsync call SaveChangesAsync
        /// on it, which also writes any other changes already pending on the same context instance.
        /// </summary>
        private readonly ApplicationDbContext _dbContext;
        private readonly ILogger<IVacationScheduleHandler> _logger;

        public VacationScheduleHandler(ApplicationDbContext dbContext, ILogger<IVacationScheduleHandler> logger)
        {
            _dbContext = dbContext;
            _logger = logger;
        }

        public async Task<Result<VacationScheduleDto>> AddAsync(
            AddVacationScheduleCommand command)
        {
            if (command.Timestamp < new DateOnly(2024, 1, 1))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Date.Invalid"));
            }

            // Weekend days must be rejected here. AddRangeAsync skips them and would return an
            // empty list, and reading element 0 below would then throw.
            if (command.Timestamp.DayOfWeek == DayOfWeek.Sunday || command.Timestamp.DayOfWeek == DayOfWeek.Saturday)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Date.Invalid"));
            }

            var addRangeVacationResult = await AddRangeAsync(
                new AddRangeVacationScheduleCommand(
                    command.Timestamp,
                    command.Timestamp,
                    command.EmployeeId,
                    command.ScheduleTypeId
                ));

            if (addRangeVacationResult.IsSuccess)
            {
                // A one-day weekday range yields exactly one DTO, the one for command.Timestamp.
                return addRangeVacationResult.Value[0];
            }
            else
            {
                // Only the first error is passed on, and any further errors in the range result
                // are dropped.
                return Result.Fail(addRangeVacationResult.Errors[0]);
            }
        }

        /// <summary>
        /// The order of the checks decides which error a caller sees when several inputs are bad:
        /// missing ids first, then the dates, then the two existence lookups.
        /// </summary>
        public async Task<Result<List<VacationScheduleDto>>> AddRangeAsync(
            AddRangeVacationScheduleCommand command)
        {
            if (command.ScheduleTypeId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.ScheduleItemId.Missing"));
            }

            if (command.EmployeeId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.EmployeeId.Missing"));
            }

            if (command.StartTimestamp < new DateOnly(2024, 1, 1))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Date.Invalid"));
            }

            if (command.EndTimestamp < command.StartTimestamp)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Dates.Invalid"));
            }

            // These lookups run outside the try block, so a database exception here reaches the
            // caller instead of being logged and turned into ExceptionDetected.
            if (!(await _dbContext.Employees.AnyAsync(p => p.Id == command.EmployeeId)))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.EmployeeId.Invalid"));
            }

            // The schedule type id must match an existing VacationScheduleItems row.
            if (!(await _dbContext.VacationScheduleItems.AnyAsync(p => p.Id == command.ScheduleTypeId)))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.ScheduleItemId.Invalid"));
            }

            try
            {
                var timestamp = command.StartTimestamp;
                var ScheduleItems = new List<VacationScheduleRecord>();

                // Starting one day early lets the do-while step forward first, so the first day
                // examined is StartTimestamp and the last is EndTimestamp. For example, Friday 5
                // January 2024 to Monday 8 January 2024 examines days 5 to 8, skips the Saturday
                // and Sunday, and yields records for the 5th and the 8th.
                timestamp = timestamp.AddDays(-1);

                do
                {
                    timestamp = timestamp.AddDays(1);

                    // Weekend days produce no record. A range that covers only a weekend ends with
                    // an empty list, which is still saved and returned as success.
                    if (timestamp.DayOfWeek != DayOfWeek.Saturday && timestamp.DayOfWeek != DayOfWeek.Sunday)
                    {
                        var newScheduleItem = new VacationScheduleRecord()
                        {
                            EmployeeId = command.EmployeeId,
                            ScheduleTypeId = command.ScheduleTypeId,
                            Timestamp = timestamp,
                        };

                        ScheduleItems.Add(newScheduleItem);
                    }
                }
                while (command.EndTimestamp > timestamp);

                // All new records are committed by one SaveChangesAsync call. If saving throws,
                // the catch logs the exception and no DTOs are returned.
                await _dbContext.AddRangeAsync(ScheduleItems);

                await _dbContext.SaveChangesAsync();

                var ScheduleItemDtos = new List<VacationScheduleDto>();

                // The DTOs follow the order in which the records were created, which is ascending
                // by date.
                foreach (var ScheduleItem in ScheduleItems)
                {
                    ScheduleItemDtos.Add(new VacationScheduleDto(
                        ScheduleItem.Timestamp,
                        ScheduleItem.EmployeeId,
                        ScheduleItem.ScheduleTypeId));
                }

                return Result.Ok(ScheduleItemDtos);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while adding vacation schedule range records");

                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Returns the employee's records whose day lies between StartTimestamp and EndTimestamp,
        /// with both ends inclusive, newest first. No match yields an empty list with success.
        /// </summary>
        public async Task<Result<List<VacationScheduleDto>>> GetRangeByEmployeeAsync(
            GetRangeVacationScheduleByEmployeeCommand command)
        {
            if (command.StartTimestamp < new DateOnly(2024, 1, 1))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Date.Invalid"));
            }

            if (command.EndTimestamp < command.StartTimestamp)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Dates.Invalid"));
            }

            if (command.EmployeeId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.EmployeeId.Missing"));
            }

            if (!(await _dbContext.Employees.AnyAsync(p => p.Id == command.EmployeeId)))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.EmployeeId.Invalid"));
            }

            try
            {
                // AsNoTracking is used because the rows are only projected into DTOs and never
                // changed, and the projection runs inside the database query.
                var ScheduleItems = await _dbContext.VacationSchedule
                    .AsNoTracking()
                    .Where(c => c.EmployeeId == command.EmployeeId
                        && c.Timestamp >= command.StartTimestamp && c.Timestamp <= command.EndTimestamp)
                    .OrderByDescending(s => s.Timestamp)
                    .Select(s => new VacationScheduleDto(
                        s.Timestamp,
                        s.EmployeeId,
                        s.ScheduleTypeId))
                    .ToListAsync();

                return Result.Ok(ScheduleItems);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while getting vacation Schedule records by Employee");

                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Works like the employee query but selects records through each record's employee's
        /// department, so it returns entries for every employee in that department.
        /// </summary>
        public async Task<Result<List<VacationScheduleDto>>> GetRangeByDepartmentAsync(
            GetRangeVacationScheduleByDepartmentCommand command)
        {
            if (command.StartTimestamp < new DateOnly(2024, 1, 1))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Date.Invalid"));
            }

            if (command.EndTimestamp < command.StartTimestamp)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Dates.Invalid"));
            }

            if (command.DepartmentId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.DepartmentId.Missing"));
            }

            if (!(await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId)))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.DepartmentId.Invalid"));
            }

            try
            {
                var ScheduleItems = await _dbContext.VacationSchedule
                    .AsNoTracking()
                    .Include(link => link.Employee)
                    .Where(c => c.Employee.DepartmentId == command.DepartmentId
                        && c.Timestamp >= command.StartTimestamp && c.Timestamp <= command.EndTimestamp)
                    .OrderByDescending(s => s.Timestamp)
                    .Select(s => new VacationScheduleDto(
                        s.Timestamp,
                        s.EmployeeId,
                        s.ScheduleTypeId))
                    .ToListAsync();

                return Result.Ok(ScheduleItems);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while getting vacation Schedule records by Schedule group");

                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Only the date is checked here. Employee validation is left to RemoveRangeAsync, which
        /// removes at most the records for that single day.
        /// </summary>
        public async Task<Result> RemoveAsync(
            RemoveVacationScheduleCommand command)
        {
            if (command.Timestamp < new DateOnly(2024, 1, 1))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Date.Invalid"));
            }

            return await RemoveRangeAsync(
                new RemoveRangeVacationScheduleCommand(
                    command.Timestamp,
                    command.Timestamp,
                    command.EmployeeId
                ));
        }

        public async Task<Result> RemoveRangeAsync(
            RemoveRangeVacationScheduleCommand command)
        {
            if (command.EmployeeId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.EmployeeId.Missing"));
            }

            if (command.StartTimestamp < new DateOnly(2024, 1, 1))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Date.Invalid"));
            }

            if (command.EndTimestamp < command.StartTimestamp)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.Dates.Invalid"));
            }

            if (!(await _dbContext.Employees.AnyAsync(p => p.Id == command.EmployeeId)))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationSchedule.EmployeeId.Invalid"));
            }

            try
            {
                // These rows are loaded with tracking, unlike the queries above, because
                // RemoveRange needs tracked entities to mark them as deleted.
                var scheduleItems = await _dbContext.VacationSchedule
                    .Where(c => c.EmployeeId == command.EmployeeId
                        && c.Timestamp >= command.StartTimestamp
                        && c.Timestamp <= command.EndTimestamp)
                    .ToListAsync();

                // Both branches return success, so a caller cannot tell whether any record was
                // removed. SaveChangesAsync runs only when something matched.
                if (scheduleItems.Any())
                {
                    _dbContext.VacationSchedule.RemoveRange(scheduleItems);

                    await _dbContext.SaveChangesAsync();

                    return Result.Ok();
                }
                else
                {
                    return Result.Ok();
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while deleting vacation schedule");

                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }
    }
}
