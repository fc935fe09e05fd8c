/*
 * Integration tests for schedule groups and for their employee and project links, run against the
 * shared kernel fixture. Each test builds its own department through MasterDataKit, so lists
 * filtered by that department see only the records the test made. Processors return result
 * objects. MasterDataKit.Ok unwraps a success and MasterDataKit.Fails checks a failure's error, so
 * refusals are asserted as values rather than caught as exceptions.
 */
using Microsoft.Extensions.DependencyInjection;
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Tests;

/// <summary>
/// Shares the kernel fixture with the other classes in the collection, and xUnit does not run tests
/// of one collection in parallel.
/// </summary>
[Collection("kernel")]
public class ScheduleGroupTests(KernelFixture kernel)
{
    [Fact]
    public async Task ScheduleGroupRoundTripFiltersOnActiveAndEmptyNameIsRefused()
    {
        var processor = kernel.Get<IScheduleGroupProcessor>();
        var department = await MasterDataKit.NewDepartment(kernel);
        // Lists this department's groups under a given active filter, and is reused for each
        // filter below.
        var byDepartment = (DataFilter filter) => processor.GetAllAsync(new GetScheduleGroupRecordsCommand(filter, department.Id), kernel.User, default);
        var group = MasterDataKit.Ok(await processor.AddAsync(new AddScheduleGroupCommand("Crew", department.Id), kernel.User, default));

        // Renames the group and sets IsActive to false, which moves it from the active list to the
        // inactive list.
        MasterDataKit.Ok(await processor.EditAsync(new EditScheduleGroupCommand(group.Id, "Night crew", false, department.Id), kernel.User, default));
        var fetched = MasterDataKit.Ok(await processor.GetAsync(group.Id, kernel.User, default));
        Assert.Equal(("Night crew", false, department.Id), (fetched.Name, fetched.IsActive, fetched.Department?.Id));
        Assert.Empty(MasterDataKit.Ok(await byDepartment(DataFilter.ActiveOnly)));
        Assert.Equal([group.Id], MasterDataKit.Ok(await byDepartment(DataFilter.InactiveOnly)).Select(g => g.Id));
        // An empty name is refused with NameMissing. The All check after removal also shows that
        // nothing was added.
        MasterDataKit.Fails(await processor.AddAsync(new AddScheduleGroupCommand("", department.Id), kernel.User, default), ScheduleGroupErrors.NameMissing);

        MasterDataKit.Ok(await processor.RemoveAsync(group.Id, kernel.User, default));
        // After removal the group is missing even under DataFilter.All, so it is not merely marked
        // inactive.
        Assert.Empty(MasterDataKit.Ok(await byDepartment(DataFilter.All)));
    }

    [Fact]
    public async Task EmployeeLinksAreAddedListedOfferedAndRemoved()
    {
        var processor = kernel.Get<IScheduleGroupEmployeeProcessor>();
        var department = await MasterDataKit.NewDepartment(kernel);
        var group = MasterDataKit.Ok(await kernel.Get<IScheduleGroupProcessor>().AddAsync(new AddScheduleGroupCommand("Crew", department.Id), kernel.User, default));
        var linked = await MasterDataKit.NewEmployee(kernel, department.Id);
        var other = await MasterDataKit.NewEmployee(kernel, department.Id);

        // Creates one link between the group and the first employee. Each lookup below, by group,
        // by employee and by department, must return exactly this link.
        var link = MasterDataKit.Ok(await processor.AddAsync(new AddScheduleGroupEmployeeCommand(group.Id, linked.Id), kernel.User, default));
        Assert.Equal(linked.Name, MasterDataKit.Ok(await processor.GetAsync(link.Id, kernel.User, default)).Employee.Name);
        Assert.Equal([link.Id], MasterDataKit.Ok(await processor.GetByScheduleGroupAsync(group.Id, kernel.User, default)).Select(l => l.Id));
        Assert.Equal([link.Id], MasterDataKit.Ok(await processor.GetByEmployeeAsync(linked.Id, kernel.User, default)).Select(l => l.Id));
        Assert.Equal([link.Id], MasterDataKit.Ok(await processor.GetByDepartmentAsync(department.Id, kernel.User, default)).Select(l => l.Id));
        // The employees offered for the group leave out the one already linked, so only the
        // department's second employee appears.
        Assert.Equal([other.Id], MasterDataKit.Ok(await processor.GetAvailibleEmployees(new GetAvailibleEmployeesCommand(group.Id, department.Id), kernel.User, default)).Select(e => e.Id));
        // Guid.Empty counts as a missing employee id and is refused with this error code.
        MasterDataKit.Fails(await processor.AddAsync(new AddScheduleGroupEmployeeCommand(group.Id, Guid.Empty), kernel.User, default),
            "KernelError.ScheduleGroupEmployee.EmployeeId.Missing");

        MasterDataKit.Ok(await processor.RemoveAsync(new RemoveScheduleGroupEmployeeCommand(group.Id, linked.Id), kernel.User, default));
        Assert.Empty(MasterDataKit.Ok(await processor.GetByScheduleGroupAsync(group.Id, kernel.User, default)));
        // With the link removed, both employees of the department are offered again.
        Assert.Equal(2, MasterDataKit.Ok(await processor.GetAvailibleEmployees(new GetAvailibleEmployeesCommand(group.Id, department.Id), kernel.User, default)).Count);

        // A database that fails during the existence checks gives the exception error, not an exception.
        using var scope = kernel.App.Services.CreateScope();
        // Resolving the processor from this same scope gives it the context just disposed, so its
        // database calls throw.
        await scope.ServiceProvider.GetRequiredService<ApplicationDbContext>().DisposeAsync();
        // The processor turns that exception into a failed result carrying this message instead of
        // letting it escape.
        MasterDataKit.Fails(await scope.ServiceProvider.GetRequiredService<IScheduleGroupEmployeeProcessor>()
            .AddAsync(new AddScheduleGroupEmployeeCommand(group.Id, other.Id), kernel.User, default), "System exception detected");
    }

    [Fact]
    public async Task ProjectLinksAreAddedListedOfferedAndRemoved()
    {
        var processor = kernel.Get<IScheduleGroupProjectProcessor>();
        var department = await MasterDataKit.NewDepartment(kernel);
        var group = MasterDataKit.Ok(await kernel.Get<IScheduleGroupProcessor>().AddAsync(new AddScheduleGroupCommand("Crew", department.Id), kernel.User, default));
        // Projects are created in the department's branch, and availability is asked for by branch
        // and department.
        var linked = await MasterDataKit.NewProject(kernel, department.BranchId);
        var other = await MasterDataKit.NewProject(kernel, department.BranchId);
        var available = () => processor.GetAvailibleProjects(new GetAvailibleProjectsCommand(department.BranchId, department.Id), kernel.User, default);

        var link = MasterDataKit.Ok(await processor.AddAsync(new AddScheduleGroupProjectCommand(group.Id, linked.Id), kernel.User, default));
        // The fetched link carries its project, which is checked by code.
        Assert.Equal(linked.Code, MasterDataKit.Ok(await processor.GetAsync(link.Id, kernel.User, default)).Project.Code);
        Assert.Equal([link.Id], MasterDataKit.Ok(await processor.GetByScheduleGroupAsync(group.Id, kernel.User, default)).Select(l => l.Id));
        Assert.Equal([link.Id], MasterDataKit.Ok(await processor.GetByProjectAsync(linked.Id, kernel.User, default)).Select(l => l.Id));
        Assert.Equal([link.Id], MasterDataKit.Ok(await processor.GetByDepartmentAsync(department.Id, kernel.User, default)).Select(l => l.Id));
        // While the first project is linked, only the other one is offered.
        Assert.Equal([other.Id], MasterDataKit.Ok(await available()).Select(p => p.Id));
        MasterDataKit.Fails(await processor.AddAsync(new AddScheduleGroupProjectCommand(group.Id, Guid.Empty), kernel.User, default),
            "KernelError.ScheduleGroupProject.ProjectId.Missing");

        MasterDataKit.Ok(await processor.RemoveAsync(new RemoveScheduleGroupProjectCommand(group.Id, linked.Id), kernel.User, default));
        Assert.Empty(MasterDataKit.Ok(await processor.GetByScheduleGroupAsync(group.Id, kernel.User, default)));
        // After removal, both projects are offered again.
        Assert.Equal(2, MasterDataKit.Ok(await available()).Count);
    }
}
