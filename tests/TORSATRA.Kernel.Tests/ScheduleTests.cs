/*
 * Checks the employee, vacation and year schedules and the project-hours store, each through its
 * processor, on data the test creates itself. Every schedule test adds a range, adds one single
 * day, reads the list back, checks one refusal, removes the single day and then clears the month.
 * Employee entries are keyed by schedule group and employee, vacation entries by employee alone,
 * and year entries by date alone. The project-hours test builds a department, a project on that
 * department's branch and a calculation period, then adds, edits, fetches, lists and removes one
 * hours row.
 */
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;
using TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.ProjectHours;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Kernel.Features.Scheduling.VacationSchedule;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.YearSchedule;
using TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;

namespace TORSATRA.Kernel.Tests;

/// <summary>
/// Each schedule adds a Friday-to-Monday range (the weekend between is skipped) and one Tuesday.
/// </summary>
[Collection("kernel")]
public class ScheduleTests(KernelFixture kernel)
{
    /// <summary>
    /// Each call gives a new description code, so items made by repeated runs never share a
    /// description.
    /// </summary>
    private static AddScheduleItemCommand NewItem() => new("S", "#00FF00", "Schedule " + MasterDataKit.NewCode(8), 8);

    [Fact]
    public async Task EmployeeScheduleRoundTripAndSystemItemsAreRefused()
    {
        var processor = kernel.Get<IEmployeeScheduleProcessor>();
        var department = await MasterDataKit.NewDepartment(kernel);
        var employee = await MasterDataKit.NewEmployee(kernel, department.Id);
        var group = MasterDataKit.Ok(await kernel.Get<IScheduleGroupProcessor>().AddAsync(new AddScheduleGroupCommand("Crew", department.Id), kernel.User, default));
        var item = MasterDataKit.Ok(await kernel.Get<IEmployeeScheduleItemProcessor>().AddAsync(NewItem(), kernel.User, default));
        // The lookup is kept as a delegate so that each later assertion queries again and sees the
        // current state; it covers the whole month, which includes every day used below.
        var byGroup = () => processor.GetRangeByScheduleGroupAsync(new(new(2030, 1, 1), new(2030, 1, 31), group.Id), kernel.User, default);

        var range = MasterDataKit.Ok(await processor.AddRangeAsync(new(new(2030, 1, 4), new(2030, 1, 7), group.Id, employee.Id, item.Id), kernel.User, default));
        // The returned list must be exactly the two weekdays, so storing the Saturday and Sunday
        // between them would fail here.
        Assert.Equal([new(2030, 1, 4), new(2030, 1, 7)], range.Select(s => s.Timestamp));
        MasterDataKit.Ok(await processor.AddAsync(new(new(2030, 1, 8), group.Id, employee.Id, item.Id), kernel.User, default));
        // The list comes back newest first: day 8, then 7, then 4.
        Assert.Equal([new(2030, 1, 8), new(2030, 1, 7), new(2030, 1, 4)], MasterDataKit.Ok(await byGroup()).Select(s => s.Timestamp));
        // Group and employee both belong to the new department, so the department query must find
        // the same three entries.
        Assert.Equal(3, MasterDataKit.Ok(await processor.GetRangeByDepartmentAsync(new(new(2030, 1, 1), new(2030, 1, 31), department.Id), kernel.User, default)).Count);
        // The built-in occupied item cannot be scheduled, even for a free day such as day 9.
        MasterDataKit.Fails(await processor.AddAsync(new(new(2030, 1, 9), group.Id, employee.Id, GuidConstants.OccupiedGuid), kernel.User, default),
            EmployeeScheduleErrors.BlockedItem);

        // A single entry is removed by its date, group and employee; the count then drops from 3
        // to 2.
        MasterDataKit.Ok(await processor.RemoveAsync(new(new(2030, 1, 8), group.Id, employee.Id), kernel.User, default));
        Assert.Equal(2, MasterDataKit.Ok(await byGroup()).Count);
        // Removing over the whole month clears the two entries left from the range.
        MasterDataKit.Ok(await processor.RemoveRangeAsync(new(new(2030, 1, 1), new(2030, 1, 31), group.Id, employee.Id), kernel.User, default));
        Assert.Empty(MasterDataKit.Ok(await byGroup()));
    }

    [Fact]
    public async Task VacationScheduleRoundTripAndStartAfterEndIsRefused()
    {
        var processor = kernel.Get<IVacationScheduleProcessor>();
        var department = await MasterDataKit.NewDepartment(kernel);
        var employee = await MasterDataKit.NewEmployee(kernel, department.Id);
        var item = MasterDataKit.Ok(await kernel.Get<IVacationScheduleItemProcessor>().AddAsync(NewItem(), kernel.User, default));
        // The vacation query is by employee only; vacation entries carry no schedule group.
        var byEmployee = () => processor.GetRangeByEmployeeAsync(new(new(2030, 1, 1), new(2030, 1, 31), employee.Id), kernel.User, default);

        var range = MasterDataKit.Ok(await processor.AddRangeAsync(new(new(2030, 1, 4), new(2030, 1, 7), employee.Id, item.Id), kernel.User, default));
        Assert.Equal([new(2030, 1, 4), new(2030, 1, 7)], range.Select(s => s.Timestamp));
        MasterDataKit.Ok(await processor.AddAsync(new(new(2030, 1, 8), employee.Id, item.Id), kernel.User, default));
        Assert.Equal([new(2030, 1, 8), new(2030, 1, 7), new(2030, 1, 4)], MasterDataKit.Ok(await byEmployee()).Select(s => s.Timestamp));
        Assert.Equal(3, MasterDataKit.Ok(await processor.GetRangeByDepartmentAsync(new(new(2030, 1, 1), new(2030, 1, 31), department.Id), kernel.User, default)).Count);
        // A start on day 10 with an end on day 9 is refused as invalid dates, not read as an empty
        // range.
        MasterDataKit.Fails(await processor.AddRangeAsync(new(new(2030, 1, 10), new(2030, 1, 9), employee.Id, item.Id), kernel.User, default),
            VacationScheduleErrors.InvalidDates);

        MasterDataKit.Ok(await processor.RemoveAsync(new(new(2030, 1, 8), employee.Id), kernel.User, default));
        Assert.Equal(2, MasterDataKit.Ok(await byEmployee()).Count);
        MasterDataKit.Ok(await processor.RemoveRangeAsync(new(new(2030, 1, 1), new(2030, 1, 31), employee.Id), kernel.User, default));
        Assert.Empty(MasterDataKit.Ok(await byEmployee()));
    }

    [Fact]
    public async Task YearScheduleRoundTripAndASaturdayIsRefused()
    {
        // The year schedule is one calendar for everyone: these days (2039) are this test's own.
        var processor = kernel.Get<IYearScheduleProcessor>();
        // The year item comes from the same NewItem helper, so it also gets a fresh description.
        var item = MasterDataKit.Ok(await kernel.Get<IYearScheduleItemProcessor>().AddAsync(NewItem(), kernel.User, default));
        var january = () => processor.GetRangeAsync(new(new(2039, 1, 1), new(2039, 1, 31)), kernel.User, default);

        // Day 7 is a Friday and day 10 a Monday, so the range stores two days and skips the 8th
        // and 9th.
        var range = MasterDataKit.Ok(await processor.AddRangeAsync(new(new(2039, 1, 7), new(2039, 1, 10), item.Id), kernel.User, default));
        Assert.Equal([new(2039, 1, 7), new(2039, 1, 10)], range.Select(s => s.Timestamp));
        MasterDataKit.Ok(await processor.AddAsync(new(new(2039, 1, 11), item.Id), kernel.User, default));
        Assert.Equal([new(2039, 1, 11), new(2039, 1, 10), new(2039, 1, 7)], MasterDataKit.Ok(await january()).Select(s => s.Timestamp));
        // Day 8 is a Saturday; the single-day add refuses it as an invalid date, while the range
        // call skips weekend days without failing.
        MasterDataKit.Fails(await processor.AddAsync(new(new(2039, 1, 8), item.Id), kernel.User, default), YearScheduleErrors.InvalidDate);

        // Removal needs only the date, because the year calendar is not split by employee or
        // group.
        MasterDataKit.Ok(await processor.RemoveAsync(new(new(2039, 1, 11)), kernel.User, default));
        Assert.Equal(2, MasterDataKit.Ok(await january()).Count);
        MasterDataKit.Ok(await processor.RemoveRangeAsync(new(new(2039, 1, 1), new(2039, 1, 31)), kernel.User, default));
        Assert.Empty(MasterDataKit.Ok(await january()));
    }

    [Fact]
    public async Task ProjectHoursRoundTripAndNegativeHoursAreRefused()
    {
        var processor = kernel.Get<IProjectHoursProcessor>();
        var department = await MasterDataKit.NewDepartment(kernel);
        // The project is created on the department's branch, which the department-and-project
        // lookup further down relies on.
        var project = await MasterDataKit.NewProject(kernel, department.BranchId);
        // The calculation period spans a full year, and its code is fresh so the shared fixture
        // never holds two periods with the same code.
        var period = MasterDataKit.Ok(await kernel.Get<ICalculationPeriodProcessor>().AddAsync(new(MasterDataKit.NewCode(10), new(2030, 1, 1), new(2030, 12, 31)), kernel.User, default));
        var listed = () => processor.GetByDepartmentAndProjectAsync(new(project.Id, department.Id), kernel.User, default);

        var hours = MasterDataKit.Ok(await processor.AddAsync(new(department.Id, project.Id, period.Id, 120), kernel.User, default));
        // The edit keeps the department, project and period and changes only the hours, from 120
        // to 80.
        MasterDataKit.Ok(await processor.EditAsync(new(hours.Id, department.Id, project.Id, period.Id, 80), kernel.User, default));
        var fetched = MasterDataKit.Ok(await processor.GetAsync(hours.Id, kernel.User, default));
        // The fetched row carries its calculation period as a nested object, so the code
        // comparison checks that the period is loaded with it.
        Assert.Equal((80, period.Code), (fetched.Hours, fetched.CalculationPeriod.Code));
        Assert.Equal([hours.Id], MasterDataKit.Ok(await listed()).Select(h => h.Id));
        // Hours of -1 together with a period ID that matches no period are refused with
        // InvalidHours.
        MasterDataKit.Fails(await processor.AddAsync(new(department.Id, project.Id, Guid.NewGuid(), -1), kernel.User, default), ProjectHoursErrors.InvalidHours);

        MasterDataKit.Ok(await processor.RemoveAsync(hours.Id, kernel.User, default));
        Assert.Empty(MasterDataKit.Ok(await listed()));
    }
}
