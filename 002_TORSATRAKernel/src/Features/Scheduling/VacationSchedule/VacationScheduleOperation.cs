/*
 * Removes vacation days for one employee straight from the database, either a single day or every
 * day of an inclusive range. RemoveRangeAsync walks the range day by day and calls RemoveAsync.
 * RemoveAsync checks that the employee exists, deletes the matching row and builds a success
 * result whose message variables name the acting user, the employee and the day.
 */
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Kernel.Infrastructures.FluentResult;
using TORSATRA.Kernel.Infrastructures.Localizing;
using TORSATRA.Kernel.Infrastructures.OperationLogging;
using TORSATRA.Kernel.Infrastructures.Presistent;
using Microsoft.EntityFrameworkCore;
using System.Threading;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule;

public class VacationScheduleOperation(IUnitOfWork unit) : BaseOperation
{
    #region "[Operation Method] Remove Timestamp"
    public async Task<Result> RemoveRangeAsync(DateOnly startTimestamp, DateOnly endTimestamp, Guid employeeId, CancellationToken cancellationToken = default)
    {
        // A start after the end fails before any delete. Equal dates remove one day.
        if(startTimestamp.DayNumber > endTimestamp.DayNumber)
            return await AddFailedMessage("VACATION_EMDTIMESTAMPL").AsResultAsync();

        // DayNumber counts days, so start 100 and end 102 run RemoveAsync for days 100, 101 and
        // 102.
        for (var i = startTimestamp.DayNumber; i <= endTimestamp.DayNumber; i++)
        {
            var timestamp = DateOnly.FromDayNumber(i);
            var removeResult = await this.RemoveAsync(timestamp, employeeId, cancellationToken);
            // Stops at the first failure, such as a day with no assignment. Earlier days are
            // already deleted, because ExecuteDeleteAsync runs at once.
            if(removeResult.IsFailed)
                return removeResult;
        }

        return Result.Ok();
    }
    public async Task<Result> RemoveAsync(DateOnly timestamp, Guid employeeId, CancellationToken cancellationToken = default)
    {
        var employeeResult = await GetAsync<EmployeeRecord>(employeeId, "EMPLOYEE_ISNOTEXIST", ["*"], cancellationToken);
        if (employeeResult.IsFailed)
            return employeeResult.ToResult();

        // ExecuteDeleteAsync sends a DELETE straight to the database without loading or tracking
        // rows. The unique employee-and-day index means it removes zero or one row.
        var deleted = await unit.Scheduling.VacationSchedule.AsQueryable().Where(r => r.Timestamp == timestamp).Where(r => r.EmployeeId == employeeId).ExecuteDeleteAsync(cancellationToken);
        if (deleted == 0)
            return await AddFailedMessage("VACATION_NOTASSIGNEDEMP").AsResultAsync();

        var user = await this.GetCurrentUserAsync(cancellationToken);
        return await AddSuccessMessage("VACATION_EMTIMEREMOVED")
        .AddBoundMessage(
            "VACATION_EMTIMEREMOVED_LOGS"
        )
        .AddVariables("Username", user?.Username ?? "", "Firstname", user?.Firstname ?? "", "Lastname", user?.Lastname ?? "")
        .AddVariables("EmpName", employeeResult.Value.Firstname, "EmpSurname", employeeResult.Value.Lastname, "EmpStaffId", employeeResult.Value.StaffId.ToString())
        .AddVariables("Timestamp", timestamp.ToString("yyyy-MM-dd"))
        .BuildResult().AsResultAsync();
    }
    #endregion
}
