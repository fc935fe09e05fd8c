/*
 * Creates, reads and deletes employee schedule records, one row per working day, and reports every
 * outcome as a FluentResults result instead of throwing. The single-day methods validate their
 * input and then delegate to the range methods, so each write goes through the range versions.
 * Each method checks required ids and the date range first, then confirms the referenced rows
 * exist, and only then touches the schedule table. Database exceptions are logged and turned into
 * a generic exception error.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.General;
using TORSATRA.Shared.General.Constants;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule
{
    public class EmployeeScheduleHandler : IEmployeeScheduleHandler
    {
        private readonly ApplicationDbContext _dbContext;
        private readonly ILogger<IEmployeeScheduleHandler> _logger;

        public EmployeeScheduleHandler(ApplicationDbContext dbContext, ILogger<IEmployeeScheduleHandler> logger)
        {
            _dbContext = dbContext;
            _logger = logger;
        }

        /// <summary>
        /// Adds one day by running it as a range whose start and end are the same date.
        /// </summary>
        public async Task<Result<EmployeeScheduleDto>> AddAsync(AddEmployeeScheduleCommand command)
        {
            // Weekend dates are rejected here because the range method would silently skip them
            // and return an empty list, which would make the index access below fail.
            if (command.Timestamp < new DateOnly(2024, 1, 1))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Date.Invalid"));
            else if (command.Timestamp.DayOfWeek == DayOfWeek.Sunday || command.Timestamp.DayOfWeek == DayOfWeek.Saturday)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Date.Invalid"));

            Result<List<EmployeeScheduleDto>> result = await AddRangeAsync(
                new AddRangeEmployeeScheduleCommand(
                    command.Timestamp,
                    command.Timestamp,
                    command.ScheduleGroupId,
                    command.EmployeeId,
                    command.ScheduleTypeId));

            if (result.IsSuccess)
                return result.Value[0];

            // Only the first error from the range call is passed on.
            return Result.Fail(result.Errors[0]);
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure is returned, so the blocked schedule
        /// types are reported before any missing-id error.
        /// </summary>
        public async Task<Result<List<EmployeeScheduleDto>>> AddRangeAsync(AddRangeEmployeeScheduleCommand command)
        {
            if (command.ScheduleTypeId == GuidConstants.OccupiedGuid || command.ScheduleTypeId == GuidConstants.DoubleAssignmentGuid)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.ScheduleItemId.Blocked"));
            else if (command.ScheduleGroupId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.ScheduleGroupId.Missing"));
            else if (command.ScheduleTypeId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.ScheduleItemId.Missing"));
            else if (command.EmployeeId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.EmployeeId.Missing"));
            else if (command.StartTimestamp < new DateOnly(2024, 1, 1))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Date.Invalid"));
            else if (command.EndTimestamp < command.StartTimestamp)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Dates.Invalid"));

            // These existence checks each cost one query and run only after all argument checks
            // pass.
            if (!await _dbContext.ScheduleGroups.AnyAsync(p => p.Id == command.ScheduleGroupId))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.ScheduleGroupId.Invalid"));

            if (!await _dbContext.Employees.AnyAsync(p => p.Id == command.EmployeeId))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.EmployeeId.Invalid"));

            // The schedule type id is checked against EmployeeScheduleItems, not against a
            // ScheduleTypes set.
            if (!await _dbContext.EmployeeScheduleItems.AnyAsync(p => p.Id == command.ScheduleTypeId))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.ScheduleItemId.Invalid"));

            try
            {
                DateOnly start = command.StartTimestamp;

                List<EmployeeScheduleRecord> ScheduleItems = new List<EmployeeScheduleRecord>();
                // Stepping back one day lets the do-while increment first, so the first iteration
                // lands exactly on the start date.
                start = start.AddDays(-1);
                do
                {
                    // Example: start Fri 2024-01-05, end Mon 2024-01-08 visits Fri, Sat, Sun and
                    // Mon, then stops once start equals the end; only Friday and Monday produce
                    // records. The range is inclusive on both ends.
                    start = start.AddDays(1);

                    //only add records to database without the weekends
                    if (start.DayOfWeek != DayOfWeek.Saturday && start.DayOfWeek != DayOfWeek.Sunday)
                    {
                        EmployeeScheduleRecord _EmployeeScheduleRecord = new EmployeeScheduleRecord 
                        { 
                            EmployeeId = command.EmployeeId, 
                            ScheduleGroupId = command.ScheduleGroupId,
                            ScheduleTypeId = command.ScheduleTypeId,
                            Timestamp = start 
                        };

                        ScheduleItems.Add(_EmployeeScheduleRecord);
                    }

                } while (command.EndTimestamp > start);

                // All records are saved in a single SaveChanges call. If any of them hits the
                // unique employee/date/group index, that call throws and the exception branch
                // below returns the generic error.
                await _dbContext.AddRangeAsync(ScheduleItems);
                await _dbContext.SaveChangesAsync();

                // The DTOs are built from the in-memory records and keep the order of the
                // generated dates.
                List<EmployeeScheduleDto> dto = new List<EmployeeScheduleDto>();

                foreach (var item in ScheduleItems)
                {
                    dto.Add(new EmployeeScheduleDto(item.Timestamp, item.ScheduleGroupId, item.EmployeeId, item.ScheduleTypeId));
                }

                // A range made only of weekend days saves nothing and succeeds with an empty list.
                return Result.Ok(dto);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception detected while adding employee schedule range records");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Returns every schedule record whose employee belongs to the department, across all
        /// schedule groups and types.
        /// </summary>
        public async Task<Result<List<EmployeeScheduleDto>>> GetRangeByDepartmentAsync(GetEmployeeScheduleByDepartmentCommand command)
        {
            // The lower date bound and the end-before-start rule match those used when adding
            // records.
            if (command.StartTimestamp < new DateOnly(2024, 1, 1))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Date.Invalid"));
            else if (command.EndTimestamp < command.StartTimestamp)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Dates.Invalid"));

            else if (command.DepartmentId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.DepartmentId.Missing"));

            // An unknown department is reported as a validation error and does not return an empty
            // list.
            if (!await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.DepartmentId.Invalid"));

            try
            {
                // AsNoTracking is used because the results are only projected into DTOs and never
                // saved. Both date bounds are inclusive, and the newest dates come first.
                return Result.Ok(await _dbContext.EmployeeSchedule
                    .AsNoTracking()
                    .Include(link => link.Employee)
                    .Where(c => c.Employee != null && c.Employee.DepartmentId == command.DepartmentId 
                    && c.Timestamp >= command.StartTimestamp
                    && c.Timestamp <= command.EndTimestamp)
                    .OrderByDescending(s => s.Timestamp)
                        .Select(s => new EmployeeScheduleDto(
                            s.Timestamp,
                            s.ScheduleGroupId,
                            s.EmployeeId,
                            s.ScheduleTypeId
                            )).ToListAsync());
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception detected while getting employee Schedule records by Schedule group");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Same read as the department query, but filtered directly on the group id, so no employee
        /// join is needed.
        /// </summary>
        public async Task<Result<List<EmployeeScheduleDto>>> GetRangeByScheduleGroupAsync(GetEmployeeScheduleByScheduleGroupCommand command)
        {
            if (command.StartTimestamp < new DateOnly(2024, 1, 1))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Date.Invalid"));
            else if (command.EndTimestamp < command.StartTimestamp)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Dates.Invalid"));

            else if (command.ScheduleGroupId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.ScheduleGroupId.Missing"));

            if (!await _dbContext.ScheduleGroups.AnyAsync(p => p.Id == command.ScheduleGroupId))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.ScheduleGroupId.Invalid"));

            try
            {
                return Result.Ok(await _dbContext.EmployeeSchedule
                    .AsNoTracking()
                    .Where(c => c.ScheduleGroupId == command.ScheduleGroupId
                    && c.Timestamp >= command.StartTimestamp
                    && c.Timestamp <= command.EndTimestamp)
                    .OrderByDescending(s => s.Timestamp)
                        .Select(s => new EmployeeScheduleDto(
                            s.Timestamp,
                            s.ScheduleGroupId,
                            s.EmployeeId,
                            s.ScheduleTypeId
                            )).ToListAsync());
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception detected while getting employee Schedule records by Schedule group");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Removes one day by delegating to the range removal with equal start and end dates. It
        /// does not check the weekday, because removing a day with no records still succeeds.
        /// </summary>
        public async Task<Result> RemoveAsync(RemoveEmployeeScheduleCommand command)
        {
            if (command.ScheduleGroupId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.ScheduleGroupId.Missing"));
            else if (command.EmployeeId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.EmployeeId.Missing"));
            else if (command.Timestamp < new DateOnly(2024, 1, 1))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Date.Invalid"));


            // The range method repeats these id and date checks and also confirms the group and
            // employee exist.
            return await RemoveRangeAsync(new RemoveRangeEmployeeScheduleCommand(command.Timestamp, command.Timestamp, command.ScheduleGroupId, command.EmployeeId));
        }

        /// <summary>
        /// Deletes the employee's records in one schedule group between the two dates, inclusive,
        /// whatever their schedule type.
        /// </summary>
        public async Task<Result> RemoveRangeAsync(RemoveRangeEmployeeScheduleCommand command)
        {
            if (command.ScheduleGroupId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.ScheduleGroupId.Missing"));
            else if (command.EmployeeId == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.EmployeeId.Missing"));
            else if (command.StartTimestamp < new DateOnly(2024, 1, 1))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Date.Invalid"));
            else if (command.EndTimestamp < command.StartTimestamp)
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.Dates.Invalid"));

            if (!await _dbContext.ScheduleGroups.AnyAsync(p => p.Id == command.ScheduleGroupId))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.ScheduleGroupId.Invalid"));
            if (!await _dbContext.Employees.AnyAsync(p => p.Id == command.EmployeeId))
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeSchedule.EmployeeId.Invalid"));

            try
            {
                // These records are loaded with tracking because RemoveRange needs tracked
                // entities to issue the deletes.
                List<EmployeeScheduleRecord> items = await _dbContext.EmployeeSchedule
                    .Where(c => c.EmployeeId == command.EmployeeId
                    && c.ScheduleGroupId == command.ScheduleGroupId
                    && c.Timestamp >= command.StartTimestamp
                    && c.Timestamp <= command.EndTimestamp).ToListAsync();

                // SaveChanges is skipped when nothing matches, and the result is still a success,
                // so callers cannot tell whether any rows were deleted.
                if (items.Any())
                {
                    _dbContext.EmployeeSchedule.RemoveRange(items);
                    await _dbContext.SaveChangesAsync();
                    return Result.Ok();
                }

                return Result.Ok();
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Exception detected while deleting employee schedule");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }
    }
}
