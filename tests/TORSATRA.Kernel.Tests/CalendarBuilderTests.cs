/*
 * Checks calendar rendering against the shared kernel. A year schedule item on 24 December 2026
 * and the vacation item from the master data must show on the year calendar and on an employee's
 * calendar, found by date in a matrix of row key to column key to cell. A third test checks
 * DateOnlyHelper's conversion between weeks and dates for both week definitions around the turn of
 * 2026 to 2027.
 */
using TORSATRA.Kernel.Features.Scheduling.CalendarBuilder;
using TORSATRA.Kernel.Features.Scheduling.YearSchedule;
using TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.Helpers;
using static TORSATRA.Kernel.Tests.OutputTestData;
using static TORSATRA.Kernel.Tests.MasterDataKit;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class CalendarBuilderTests(KernelFixture kernel)
{
    [Fact]
    public async Task CalendarsShowYearAndVacationDaysWithWeekNumbersAndLegenda()
    {
        var data = await CreateAsync(kernel);
        var christmasEve = new DateOnly(2026, 12, 24);
        // Its description carries the employee's code, so the legend text is told apart from items
        // that other tests add to the same kernel.
        var yearItem = Ok(await kernel.Get<IYearScheduleItemProcessor>().AddAsync(new AddScheduleItemCommand("H", "#0000FF", "Holiday " + data.Alice.Code, 8), kernel.User, default));
        Ok(await kernel.Get<IYearScheduleProcessor>().AddAsync(new AddYearScheduleCommand(christmasEve, yearItem.Id), kernel.User, default));
        var calendars = kernel.Get<ICalendarBuilderProcessor>();

        var year = Ok(await calendars.GetYearCalendar(new RenderYearCalendarCommand(2026), kernel.User, default)).GridContents.Matrix;
        var employee = Ok(await calendars.GetEmployeeCalendar(new RenderEmployeeCalendarCommand(2026, data.Alice.Id), kernel.User, default));

        // December is the last month block: the week number (ISO 52) stands left of Thursday the 24th.
        var (row, col) = Find(year, christmasEve);
        Assert.Equal((23, 25), (row, col));
        Assert.Equal("52", year[row][21].TextBlock.Text);
        Assert.Equal(("24", "#0000FF", yearItem.Id), (year[row][col].TextBlock.Text, year[row][col].BackgroundColor, year[row][col].ScheduleItemId));
        Assert.Contains(year.Values.SelectMany(r => r.Values), c => c.TextBlock.Text == "Holiday " + data.Alice.Code);

        Assert.Equal(data.Alice.DisplayText, employee.PageRightTitle);
        var days = employee.GridContents.Matrix;
        var vacation = days.Values.SelectMany(r => r.Values).Single(c => c.Timestamp == Monday.AddDays(1));
        Assert.Equal(("2", data.VacationItem.Id), (vacation.TextBlock.Text, vacation.ScheduleItemId));
        var (r, c) = Find(days, christmasEve);
        // The year-wide item on 24 December also marks that day on the employee's calendar.
        Assert.Equal(yearItem.Id, days[r][c].ScheduleItemId);
        // Monday, the day before the vacation day, carries no schedule item.
        Assert.Null(days.Values.SelectMany(x => x.Values).Single(x => x.Timestamp == Monday).ScheduleItemId);
        Assert.Contains(days.Values.SelectMany(x => x.Values), x => x.TextBlock.Text == data.VacationItem.Description);
    }

    [Fact]
    public async Task EmployeeCalendarOfUnknownEmployeeIsRefused()
    {
        var result = await kernel.Get<ICalendarBuilderProcessor>().GetEmployeeCalendar(new RenderEmployeeCalendarCommand(2026, Guid.NewGuid()), kernel.User, default);
        Assert.Equal(CalendarBuilderErrors.EmployeeIdInvalid, Assert.Single(result.Errors).Message);
    }

    [Fact]
    public void WeeksStartOnMondayAndKeepTheirNumberAcrossNewYear()
    {
        // 1 January 2027 is a Friday: its week is week 1 when counted normally, week 53 of 2026 by ISO.
        Assert.Equal(new DateOnly(2026, 12, 28), DateOnlyHelper.WeekAndYearToDate(WeekDefinition.Normal, 1, 2027));
        // By ISO, week 1 is the first week with a Thursday in the new year, so it starts on Monday
        // 4 January rather than on 28 December.
        Assert.Equal(new DateOnly(2027, 1, 4), DateOnlyHelper.WeekAndYearToDate(WeekDefinition.ISO, 1, 2027));
        Assert.Equal((1, 53), (new DateOnly(2026, 12, 28).GetWeekNumber(WeekDefinition.Normal), new DateOnly(2027, 1, 1).GetWeekNumber(WeekDefinition.ISO)));
        foreach (var definition in new[] { WeekDefinition.ISO, WeekDefinition.Normal })
        {
            // Each week number, converted to its start date and back, gives the same number under
            // both definitions.
            Assert.All([1, 2, 23, 52], week => Assert.Equal(week, DateOnlyHelper.WeekAndYearToDate(definition, week, 2027).GetWeekNumber(definition)));
        }
    }

    /// <summary>
    /// Single throws if the date appears in no cell or in more than one, so a day drawn twice would
    /// fail the test.
    /// </summary>
    private static (int Row, int Col) Find(System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenDictionary<int, GridCellDto>> matrix, DateOnly date) =>
        matrix.SelectMany(r => r.Value.Where(c => c.Value.Timestamp == date).Select(c => (r.Key, c.Key))).Single();
}
