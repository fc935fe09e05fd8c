/*
 * Tests the schedule-charting processor against the fixed department that OutputTestData builds.
 * The first test reads weekly availability and scheduled series for ISO weeks 23 and 24 of 2026 as
 * day averages and as hour totals, and checks that the availability-only charts repeat the first
 * series of the combined charts. It then reads the project's 40 estimated hours per calculation
 * period three ways: by project, by department and by schedule group. The second test checks that
 * a random group id is refused. The Week helper fixes each series to the two week keys in order
 * and flattens it to a tuple.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Features.Scheduling.ScheduleCharting;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;
using static TORSATRA.Kernel.Tests.OutputTestData;
using static TORSATRA.Kernel.Tests.MasterDataKit;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class ChartingTests(KernelFixture kernel)
{
    [Fact]
    public async Task ChartsShowAvailabilityScheduleAndEstimationPerWeekAndPeriod()
    {
        var data = await CreateAsync(kernel);
        var charts = kernel.Get<IScheduleChartingProcessor>();
        var user = kernel.User;
        // The hour expectations are written in terms of the company's hours-a-day setting, so the
        // test holds whatever value that setting has.
        var day = kernel.Get<IApplicationSettingsContext>().Settings.Company.ScheduleHoursDay;
        var department = data.Department.Id;

        // Weeks 23 and 24 of 2026: two employees, Alice away on one day of week 23; Alice works two
        // days and Bob one. Amounts are averages a day, hours are totals a week.
        var amounts = Ok(await charts.GetAvailibleVsScheduledEmployeesChart(new(department, 2026, 23, 2, TimeLineOverview.Week), user, default)).Data;
        // The expected values work out as follows. Week 23 has 2 employees × 5 weekdays minus
        // Alice's 1 vacation day, which is 9 available days over 5 days, or 1.8. There are 3
        // bookings over 5 days, which is 0.6. Week 24 has no absences and no bookings, which gives
        // 2 and 0.
        Assert.Equal([("Charting.Availible", 1.8m, 2m), ("Charting.Scheduled", 0.6m, 0m)], amounts.Select(Week));
        var hours = Ok(await charts.GetAvailibleVsScheduledEmployeesHoursChart(new(department, 2026, 23, 2, TimeLineOverview.Week), user, default)).Data;
        // In week 23, 10 employee-days of day hours lose the 8 hours of Alice's vacation item.
        // Three 8-hour work bookings give 24 scheduled hours.
        Assert.Equal([("Charting.Availible", 10m * day - 8, 10m * day), ("Charting.Scheduled", 24m, 0m)], hours.Select(Week));
        // Assert.Single requires the availability-only chart to return exactly one series, equal
        // to the first series of the combined chart.
        Assert.Equal(Week(amounts[0]), Week(Assert.Single(Ok(await charts.GetAvailibleEmployeesChart(new(department, 2026, 23, 2, TimeLineOverview.Week), user, default)).Data)));
        Assert.Equal(Week(hours[0]), Week(Assert.Single(Ok(await charts.GetAvailibleEmployeesHoursChart(new(department, 2026, 23, 2, TimeLineOverview.Week), user, default)).Data)));

        // The 40 estimated hours of the project, per department, per department summed and per group.
        var project = Assert.Single(Ok(await charts.GetProjectEstimatedHoursChart(new(data.Project.Id, 2026, 23, 2, TimeLineOverview.EvaluationPeriod), user, default)).Data);
        // The project chart names its single series after the department and keys the data by the
        // calculation period's display text.
        Assert.Equal((data.Department.DisplayText, 40m), (project.Name, project.Data[data.Period.DisplayText]));
        var summed = Assert.Single(Ok(await charts.GetDepartmentEstimatedHoursChart(new(department, 2026, 23, 2, TimeLineOverview.EvaluationPeriod), user, default)).Data);
        Assert.Equal(40m, summed.Data[data.Period.DisplayText]);
        var group = Assert.Single(Ok(await charts.GetScheduleGroupEstimatedHoursChart(new(data.Group.Id, 2026, 23, 2, TimeLineOverview.EvaluationPeriod), user, default)).Data);
        Assert.Equal(40m, group.Data[data.Period.DisplayText]);
    }

    [Fact]
    public async Task ChartOfUnknownScheduleGroupIsRefused()
    {
        // A freshly generated Guid matches no schedule group, so the only error expected is the
        // invalid-group message.
        var result = await kernel.Get<IScheduleChartingProcessor>().GetScheduleGroupEstimatedHoursChart(new(Guid.NewGuid(), 2026, 23, 2, TimeLineOverview.EvaluationPeriod), kernel.User, default);
        Assert.Equal(ScheduleChartingErrors.ScheduleGroupIdInvalid, Assert.Single(result.Errors).Message);
    }

    private static (string, decimal, decimal) Week(ChartSerieDto serie)
    {
        // Assert.Equal compares the key sequence in order, so the series must hold exactly these
        // two week keys, in year-week form, with week 23 first.
        Assert.Equal(["2026-23", "2026-24"], serie.Data.Keys);
        return (serie.Name, serie.Data["2026-23"], serie.Data["2026-24"]);
    }
}
