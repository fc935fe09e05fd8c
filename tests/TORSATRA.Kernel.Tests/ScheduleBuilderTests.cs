/*
 * Checks the grids that the schedule-builder processor produces from the OutputTestData
 * department. These are a two-week vacation schedule, a one-week group schedule and a one-week
 * department schedule with its occupation section. In each grid, cells are looked up in nested
 * dictionaries keyed by row and then column. AssertGroupBlock checks the group block layout shared
 * by the group and department schedules. Further tests show that a filtered department schedule
 * leaves out an employee booked only after the range, and that an unknown department is refused.
 */
using System.Collections.Frozen;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;
using TORSATRA.Kernel.Features.Scheduling.ScheduleBuilder;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using static TORSATRA.Kernel.Tests.OutputTestData;
using static TORSATRA.Kernel.Tests.MasterDataKit;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class ScheduleBuilderTests(KernelFixture kernel)
{
    [Fact]
    public async Task SchedulesShowEmployeesWithTheirItemsOnTheRightDays()
    {
        var data = await CreateAsync(kernel);
        var builder = kernel.Get<IScheduleBuilderProcessor>();

        var vacation = Ok(await builder.CreateVacationSchedule(new CreateVacationScheduleCommand(23, 2026, 2, data.Department.Id, false, true), kernel.User, default));
        // Header: column 0 names, then one column a weekday from Monday 1 June; row 2 the day of month.
        Assert.Equal(("1", "2", "12"), (Text(vacation.GridHeader, 2, 1), Text(vacation.GridHeader, 2, 2), Text(vacation.GridHeader, 2, 10)));
        var rows = vacation.GridContents.Matrix;
        // Alice's row is found by her display text in column 0, since row keys are not tied to
        // employees.
        var alice = rows.Single(r => r.Value.TryGetValue(0, out var c) && c.TextBlock.Text == data.Alice.DisplayText).Value;
        // Columns 1 to 3 are Monday to Wednesday; only Tuesday carries the vacation item's code
        // "V".
        Assert.Equal(("", "V", ""), (alice[1].TextBlock.Text, alice[2].TextBlock.Text, alice[3].TextBlock.Text));
        // The vacation cell carries the date and the item id as well as the text.
        Assert.Equal((Monday.AddDays(1), data.VacationItem.Id), (alice[2].Timestamp!.Value, alice[2].ScheduleItemId!.Value));
        Assert.Contains(rows.Values, r => r.TryGetValue(0, out var c) && c.TextBlock.Text == data.Bob.DisplayText);
        Assert.Contains(rows.Values.SelectMany(r => r.Values), c => c.TextBlock.Text == data.VacationItem.Description);

        var group = Ok(await builder.CreateEmployeeProjectGroupSchedule(new CreateEmployeeProjectGroupScheduleCommand(23, 2026, 1, data.Group.Id, false, true), kernel.User, default));
        Assert.Equal(data.Department.FullDisplayText, group.PageRightTitle);
        AssertGroupBlock(group.GridContents.Matrix, 0, data);
        // In the group schedule the day columns start at 2, so Monday 1 June is column 2 and
        // Friday 5 June is column 6.
        Assert.Equal(("1", "5"), (Text(group.GridHeader, 2, 2), Text(group.GridHeader, 2, 6)));

        var department = Ok(await builder.CreateEmployeeProjectSchedule(new CreateEmployeeProjectScheduleCommand(23, 2026, 1, data.Department.Id, true, false, false, false), kernel.User, default));
        var matrix = department.GridContents.Matrix;
        AssertGroupBlock(matrix, 0, data);
        // The occupation section below the groups: Alice occupied on Monday and Wednesday, on vacation on Tuesday.
        var occupation = matrix.Values.Last(r => r.TryGetValue(1, out var c) && c.TextBlock.Text == data.Alice.DisplayText);
        // The occupation section starts with a caption in row 4, column 0, and Alice's occupation
        // row is row 5.
        Assert.Equal("TemplatePrint.EmployeeProject.OccupationSchedule", matrix[4][0].TextBlock.ToBeTranslatedText);
        Assert.Equal(matrix[5], occupation);
        // Work days show the system occupied item, Tuesday shows the vacation item, and Thursday
        // has no item.
        Assert.Equal((GuidConstants.OccupiedGuid, data.VacationItem.Id, GuidConstants.OccupiedGuid, null),
            (occupation[2].ScheduleItemId, occupation[3].ScheduleItemId, occupation[4].ScheduleItemId, occupation[5].ScheduleItemId));
    }

    [Fact]
    public async Task FilteredDepartmentScheduleListsOnlyThoseBookedInItsWeeks()
    {
        var data = await CreateAsync(kernel);
        // Carol's only booking is Monday 8 June, the first day after the one-week range.
        var carol = Ok(await kernel.Get<IEmployeeProcessor>().AddAsync(new AddEmployeeCommand("C" + data.Alice.Code[1..], "Carol " + data.Alice.Code[1..], data.Department.Id), kernel.User, default));
        // Monday plus 7 days is 8 June, the first day of week 24, outside the one-week range.
        Ok(await kernel.Get<IEmployeeScheduleProcessor>().AddAsync(new AddEmployeeScheduleCommand(Monday.AddDays(7), data.Group.Id, carol.Id, data.WorkItem.Id), kernel.User, default));
        var schedule = Ok(await kernel.Get<IScheduleBuilderProcessor>().CreateEmployeeProjectSchedule(new CreateEmployeeProjectScheduleCommand(23, 2026, 1, data.Department.Id, false, false, false, true), kernel.User, default));
        var texts = schedule.GridContents.Matrix.Values.SelectMany(r => r.Values).Select(c => c.TextBlock.Text).ToList();
        Assert.Contains(data.Alice.DisplayText, texts);
        Assert.DoesNotContain(carol.DisplayText, texts);
    }

    [Fact]
    public async Task VacationScheduleOfUnknownDepartmentIsRefused()
    {
        // A fresh Guid matches no department, so the only error is the invalid-department message.
        var result = await kernel.Get<IScheduleBuilderProcessor>().CreateVacationSchedule(new CreateVacationScheduleCommand(23, 2026, 2, Guid.NewGuid(), false, true), kernel.User, default);
        Assert.Equal("ScheduleLogic.DepartmentId.Invalid", Assert.Single(result.Errors).Message);
    }

    /// <summary>
    /// The group's title row, its caption row with the day occupation (2 on Monday, 0 on Tuesday
    /// when Alice is away, 1 on Wednesday), then the project and the employees with their items.
    /// </summary>
    private static void AssertGroupBlock(FrozenDictionary<int, FrozenDictionary<int, GridCellDto>> matrix, int row, OutputTestData data)
    {
        Assert.Equal(data.Group.Name, matrix[row][0].TextBlock.Text);
        var occupation = matrix[row].Keys.Contains(3) ? matrix[row] : matrix[row + 1];
        Assert.Equal(("2", "0", "1", "0"), (occupation[2].TextBlock.Text, occupation[3].TextBlock.Text, occupation[4].TextBlock.Text, occupation[5].TextBlock.Text));
        // Only rows after the block's first row are searched, so the title row cannot match.
        var rows = matrix.Where(r => r.Key > row).Select(r => r.Value).ToList();
        Assert.Contains(rows, r => r[0].TextBlock.Text == data.Project.DisplayText && r[0].ProjectId == data.Project.Id);
        // First picks Alice's row in the group block; in the department schedule her occupation
        // row comes later.
        var alice = rows.First(r => r.TryGetValue(1, out var c) && c.TextBlock.Text == data.Alice.DisplayText);
        Assert.Equal(("W", "V", "W", ""), (alice[2].TextBlock.Text, alice[3].TextBlock.Text, alice[4].TextBlock.Text, alice[5].TextBlock.Text));
        // Each item cell carries the item, employee and group ids along with the code.
        Assert.Equal((data.WorkItem.Id, data.Alice.Id, data.Group.Id), (alice[2].ScheduleItemId!.Value, alice[2].EmployeeId!.Value, alice[2].GroupId!.Value));
        var bob = rows.First(r => r.TryGetValue(1, out var c) && c.TextBlock.Text == data.Bob.DisplayText);
        Assert.Equal(("W", ""), (bob[2].TextBlock.Text, bob[3].TextBlock.Text));
    }

    /// <summary>
    /// Reads a cell's text from a header grid by row and column; it throws if either key is
    /// missing.
    /// </summary>
    private static string Text(GridMatrixDto matrix, int row, int col) => matrix.Matrix[row][col].TextBlock.Text;
}
