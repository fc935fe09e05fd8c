/*
 * Checks the schedule-analysis processor against the OutputTestData department. On Tuesday Alice
 * is the only absent employee and Bob the only unscheduled one; on Monday both lists are empty.
 * Alice's group involvement and the project's involved employees are checked as counts of days and
 * hours for 1 to 12 June. The estimate-versus-planned balance is checked both for the project with
 * bookings and for a second project that has only an estimate.
 */
using TORSATRA.Kernel.Features.Scheduling.ProjectHours;
using TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;
using static TORSATRA.Kernel.Tests.OutputTestData;
using static TORSATRA.Kernel.Tests.MasterDataKit;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class ScheduleAnalysisTests(KernelFixture kernel)
{
    [Fact]
    public async Task AnalysesListAbsentIdleAndInvolvedEmployeesAndTheProjectBalance()
    {
        var data = await CreateAsync(kernel);
        var analysis = kernel.Get<IScheduleAnalysisProcessor>();
        var user = kernel.User;
        var tuesday = Monday.AddDays(1);

        // On Tuesday Alice has her vacation booking and Bob has nothing, so each shows up in
        // exactly one list.
        Assert.Equal([data.Alice.Id], Ok(await analysis.GetOfflineEmployeesAsync(new(data.Department.Id, tuesday), user, default)).Select(e => e.Id));
        Assert.Empty(Ok(await analysis.GetOfflineEmployeesAsync(new(data.Department.Id, Monday), user, default)));
        Assert.Equal([data.Bob.Id], Ok(await analysis.GetNonScheduledEmployeesAsync(new(data.Department.Id, tuesday), user, default)).Select(e => e.Id));
        Assert.Empty(Ok(await analysis.GetNonScheduledEmployeesAsync(new(data.Department.Id, Monday), user, default)));

        var involvement = Assert.Single(Ok(await analysis.GetEmployeeProjectGroupInvolvementAsync(new(data.Alice.Id, Monday, Monday.AddDays(11)), user, default)));
        // Alice's two work days at 8 hours each give 2 days and 16 hours, all in the one group.
        Assert.Equal((data.Group.Id, 2, 16), (involvement.Group.Id, involvement.Days, involvement.Hours));
        var involved = Ok(await analysis.GetInvolvedEmployeeByProject(new(data.Project.Id, Monday, Monday.AddDays(11)), user, default));
        // OrderBy on Item2 == 1 puts false before true, so Alice (2 days) comes before Bob (1 day)
        // whatever order the processor returns.
        Assert.Equal([(data.Alice.Id, 2, 16), (data.Bob.Id, 1, 8)], involved.Select(i => (i.Employee.Id, i.Days, i.Hours)).OrderBy(i => i.Item2 == 1));

        var balance = Ok(await analysis.GetProjectEstimationVsPlanned(new(data.Project.Id, data.Department.Id), user, default));
        var period = Assert.Single(balance, b => b.CalculationPeriod.Id == data.Period.Id);
        // 40 hours are estimated and 24 scheduled, from three 8-hour bookings.
        Assert.Equal((40, 24), (period.EstimatedHours, period.ScheduledHours));
    }

    [Fact]
    public async Task EstimationOfAProjectWithoutScheduleListsItsEstimates()
    {
        var data = await CreateAsync(kernel);
        // The new project sits in the same branch and gets a 16-hour estimate but no bookings, so
        // the planned side is 0.
        var project = await NewProject(kernel, data.Department.BranchId);
        Ok(await kernel.Get<IProjectHoursProcessor>().AddAsync(new AddProjectHoursCommand(data.Department.Id, project.Id, data.Period.Id, 16), kernel.User, default));
        var balance = Ok(await kernel.Get<IScheduleAnalysisProcessor>().GetProjectEstimationVsPlanned(new(project.Id, data.Department.Id), kernel.User, default));
        Assert.Equal((16, 0), (Assert.Single(balance).EstimatedHours, balance[0].ScheduledHours));
    }
}
