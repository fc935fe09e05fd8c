/*
 * Adds vacation days and reads them back, as extension methods on VacationScheduleOperation.
 * AddRangeAsync walks an inclusive day range and calls AddAsync for each day. AddAsync looks up
 * the schedule type and the employee, hands a new record to the unit of work's vacation schedule
 * set, and returns a success result with message variables for the type, the acting user, the
 * employee and the day. The two query methods check the date order and that the employee or
 * department exists, then project matching rows into VacationScheduleDto arrays.
 */
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Kernel.Infrastructures.FluentResult;
using TORSATRA.Kernel.Infrastructures.Localizing;
using Microsoft.EntityFrameworkCore;
using System.Threading;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule;

public static partial class VacationScheduleOperationExtension
{
    #region "Add Range Operation [WITH CACHE]"
    public static async Task<Result> AddRangeAsync(this VacationScheduleOperation operation, DateOnly startTimestamp, DateOnly endTimestamp, Guid employeeId, Guid scheduleTypeId, CancellationToken cancellationToken = default)
    {
        // A start after the end fails at once. A start equal to the end adds a single day.
        if (startTimestamp.DayNumber > endTimestamp.DayNumber)
            return await operation.AddFailedMessage("VACATION_EMDTIMESTAMPL").AsResultAsync();

        // Start day number 200 and end 203 give four AddAsync calls. The first failing day ends
        // the loop, and days handed over before it are not taken back.
        for (var i = startTimestamp.DayNumber; i <= endTimestamp.DayNumber; i++)
        {
            var timestamp = DateOnly.FromDayNumber(i);
            var addResult = await operation.AddAsync(timestamp, employeeId, scheduleTypeId, cancellationToken);
            if (addResult.IsFailed)
                return addResult;
        }

        return Result.Ok();
    }
    #endregion

    #region "Add Operation [WITH CACHE]"
    public static async Task<Result> AddAsync(this VacationScheduleOperation operation, DateOnly timestamp, Guid employeeId, Guid scheduleTypeId, CancellationToken cancellationToken = default)
    {
        // The type and the employee are fetched again for every day of a range. A missing one
        // becomes a failed plain Result.
        var scheduleTypeResult = await operation.GetAsync<VacationScheduleItemRecord>(scheduleTypeId, "VACATION_TYPENOTEXIST", ["*"], cancellationToken);
        if (scheduleTypeResult.IsFailed)
            return scheduleTypeResult.ToResult();

        var employeeResult = await operation.GetAsync<EmployeeRecord>(employeeId, "EMPLOYEE_ISNOTEXIST", ["*"], cancellationToken);
        if (employeeResult.IsFailed)
            return employeeResult.ToResult();

        // Only the navigations are set, not ScheduleTypeId or EmployeeId, and Entity Framework
        // fills those foreign keys from the attached records. The Id is a version 7 Guid, which
        // begins with a timestamp, so new ids sort roughly by creation time.
        var newSchedule = new VacationScheduleRecord()
        {
            Id = Guid.CreateVersion7(),
            Timestamp = timestamp,
            ScheduleType = scheduleTypeResult.Value,
            Employee = employeeResult.Value
        };

        await operation.Unit.Scheduling.VacationSchedule.AddAsync(newSchedule, cancellationToken);

        var user = await operation.GetCurrentUserAsync(cancellationToken);
        // The variable pairs fill placeholders in the localized success and log messages. If there
        // is no current user, its three values are left empty.
        return await operation.AddSuccessMessage("VACATION_EMTIMEASSIGNED")
        .AddBoundMessage(
            "VACATION_EMTIMEASSIGNED_LOGS"
        )
        .AddVariables("TypeName", scheduleTypeResult.Value.Name, "TypeLeftoverValue", scheduleTypeResult.Value.LeftoverValue.ToString(), "TypeDeductibleValue", scheduleTypeResult.Value.DeductibleValue.ToString())
        .AddVariables("Username", user?.Username ?? "", "Firstname", user?.Firstname ?? "", "Lastname", user?.Lastname ?? "")
        .AddVariables("EmpName", employeeResult.Value.Firstname, "EmpSurname", employeeResult.Value.Lastname, "EmpStaffId", employeeResult.Value.StaffId.ToString())
        .AddVariables("Timestamp", timestamp.ToString("yyyy-MM-dd"))
        .BuildResult().AsResultAsync();
    }
    #endregion

    #region "[Query Operation] Get by Employee information"
    public static async Task<Result<VacationScheduleDto[]>> GetRangeByEmployeeAsync(this VacationScheduleOperation operation, DateOnly startTimestamp, DateOnly endTimestamp, Guid employeeId, CancellationToken cancellationToken)
    {
        if (startTimestamp.DayNumber > endTimestamp.DayNumber)
            return await operation.AddFailedMessage("VACATION_EMDTIMESTAMPL").AsResultAsync<VacationScheduleDto[]>();

        // Checked first, so an unknown employee yields a failure instead of an empty array.
        var employeeResult = await operation.GetAsync<EmployeeRecord>(employeeId, "EMPLOYEE_ISNOTEXIST", ["*"], cancellationToken);
        if (employeeResult.IsFailed)
            return employeeResult.ToResult<VacationScheduleDto[]>();

        // Both bounds are inclusive. A range with no records returns Ok with an empty array.
        var result = await operation.Unit.Scheduling.VacationSchedule.AsQueryable()
                                     .Where(r => startTimestamp <= r.Timestamp && r.Timestamp <= endTimestamp)
                                     .Where(r => r.Employee.Id == employeeId)
                                     .Select(r => new VacationScheduleDto(r.Timestamp, r.EmployeeId, r.ScheduleTypeId))
                                     .ToArrayAsync(cancellationToken);

        return Result.Ok(result);
    }
    #endregion

    #region "[Query Operation] Get by Department information"
    public static async Task<Result<VacationScheduleDto[]>> GetRangeByDepartmentAsync(this VacationScheduleOperation operation, DateOnly startTimestamp, DateOnly endTimestamp, Guid departmentId, CancellationToken cancellationToken)
    {
        if (startTimestamp.DayNumber > endTimestamp.DayNumber)
            return await operation.AddFailedMessage("VACATION_EMDTIMESTAMPL").AsResultAsync<VacationScheduleDto[]>();

        var departmentResult = await operation.GetAsync<DepartmentRecord>(departmentId, "DEPARTMENT_ISNOTEXIST", ["*"], cancellationToken);
        if (departmentResult.IsFailed)
            return departmentResult.ToResult<VacationScheduleDto[]>();

        // Filters through the employee's department, so every employee of that department is
        // included.
        var result = await operation.Unit.Scheduling.VacationSchedule.AsQueryable()
                                     .Where(r => startTimestamp <= r.Timestamp && r.Timestamp <= endTimestamp)
                                     .Where(r => r.Employee.Department.Id == departmentId)
                                     .Select(r => new VacationScheduleDto(r.Timestamp, r.EmployeeId, r.ScheduleTypeId))
                                     .ToArrayAsync(cancellationToken);

        return Result.Ok(result);
    }
    #endregion
}
