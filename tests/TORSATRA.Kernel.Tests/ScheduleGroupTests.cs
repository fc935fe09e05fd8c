using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class ScheduleGroupTests(KernelFixture kernel)
{
    [Fact]
    public async Task ScheduleGroupRoundTripFiltersOnActiveAndEmptyNameIsRefused()
    {
        var processor = kernel.Get<IScheduleGroupProcessor>();
        var department = await Data.NewDepartment(kernel);
        var byDepartment = (DataFilter filter) => processor.GetAllAsync(new GetScheduleGroupRecordsCommand(filter, department.Id), kernel.User, default);
        var group = Data.Ok(await processor.AddAsync(new AddScheduleGroupCommand("Crew", department.Id), kernel.User, default));

        Data.Ok(await processor.EditAsync(new EditScheduleGroupCommand(group.Id, "Night crew", false, department.Id), kernel.User, default));
        var fetched = Data.Ok(await processor.GetAsync(group.Id, kernel.User, default));
        Assert.Equal(("Night crew", false, department.Id), (fetched.Name, fetched.IsActive, fetched.Department?.Id));
        Assert.Empty(Data.Ok(await byDepartment(DataFilter.ActiveOnly)));
        Assert.Equal([group.Id], Data.Ok(await byDepartment(DataFilter.InactiveOnly)).Select(g => g.Id));
        Data.Fails(await processor.AddAsync(new AddScheduleGroupCommand("", department.Id), kernel.User, default), ScheduleGroupErrors.NameMissing);

        Data.Ok(await processor.RemoveAsync(group.Id, kernel.User, default));
        Assert.Empty(Data.Ok(await byDepartment(DataFilter.All)));
    }

    [Fact]
    public async Task EmployeeLinksAreAddedListedOfferedAndRemoved()
    {
        var processor = kernel.Get<IScheduleGroupEmployeeProcessor>();
        var department = await Data.NewDepartment(kernel);
        var group = Data.Ok(await kernel.Get<IScheduleGroupProcessor>().AddAsync(new AddScheduleGroupCommand("Crew", department.Id), kernel.User, default));
        var linked = await Data.NewEmployee(kernel, department.Id);
        var other = await Data.NewEmployee(kernel, department.Id);

        var link = Data.Ok(await processor.AddAsync(new AddScheduleGroupEmployeeCommand(group.Id, linked.Id), kernel.User, default));
        Assert.Equal(linked.Name, Data.Ok(await processor.GetAsync(link.Id, kernel.User, default)).Employee.Name);
        Assert.Equal([link.Id], Data.Ok(await processor.GetByScheduleGroupAsync(group.Id, kernel.User, default)).Select(l => l.Id));
        Assert.Equal([link.Id], Data.Ok(await processor.GetByEmployeeAsync(linked.Id, kernel.User, default)).Select(l => l.Id));
        Assert.Equal([link.Id], Data.Ok(await processor.GetByDepartmentAsync(department.Id, kernel.User, default)).Select(l => l.Id));
        Assert.Equal([other.Id], Data.Ok(await processor.GetAvailibleEmployees(new GetAvailibleEmployeesCommand(group.Id, department.Id), kernel.User, default)).Select(e => e.Id));
        Data.Fails(await processor.AddAsync(new AddScheduleGroupEmployeeCommand(group.Id, Guid.Empty), kernel.User, default),
            "KernelError.ScheduleGroupEmployee.EmployeeId.Missing");

        Data.Ok(await processor.RemoveAsync(new RemoveScheduleGroupEmployeeCommand(group.Id, linked.Id), kernel.User, default));
        Assert.Empty(Data.Ok(await processor.GetByScheduleGroupAsync(group.Id, kernel.User, default)));
        Assert.Equal(2, Data.Ok(await processor.GetAvailibleEmployees(new GetAvailibleEmployeesCommand(group.Id, department.Id), kernel.User, default)).Count);
    }

    [Fact]
    public async Task ProjectLinksAreAddedListedOfferedAndRemoved()
    {
        var processor = kernel.Get<IScheduleGroupProjectProcessor>();
        var department = await Data.NewDepartment(kernel);
        var group = Data.Ok(await kernel.Get<IScheduleGroupProcessor>().AddAsync(new AddScheduleGroupCommand("Crew", department.Id), kernel.User, default));
        var linked = await Data.NewProject(kernel, department.BranchId);
        var other = await Data.NewProject(kernel, department.BranchId);
        var available = () => processor.GetAvailibleProjects(new GetAvailibleProjectsCommand(department.BranchId, department.Id), kernel.User, default);

        var link = Data.Ok(await processor.AddAsync(new AddScheduleGroupProjectCommand(group.Id, linked.Id), kernel.User, default));
        Assert.Equal(linked.Code, Data.Ok(await processor.GetAsync(link.Id, kernel.User, default)).Project.Code);
        Assert.Equal([link.Id], Data.Ok(await processor.GetByScheduleGroupAsync(group.Id, kernel.User, default)).Select(l => l.Id));
        Assert.Equal([link.Id], Data.Ok(await processor.GetByProjectAsync(linked.Id, kernel.User, default)).Select(l => l.Id));
        Assert.Equal([link.Id], Data.Ok(await processor.GetByDepartmentAsync(department.Id, kernel.User, default)).Select(l => l.Id));
        Assert.Equal([other.Id], Data.Ok(await available()).Select(p => p.Id));
        Data.Fails(await processor.AddAsync(new AddScheduleGroupProjectCommand(group.Id, Guid.Empty), kernel.User, default),
            "KernelError.ScheduleGroupProject.ProjectId.Missing");

        Data.Ok(await processor.RemoveAsync(new RemoveScheduleGroupProjectCommand(group.Id, linked.Id), kernel.User, default));
        Assert.Empty(Data.Ok(await processor.GetByScheduleGroupAsync(group.Id, kernel.User, default)));
        Assert.Equal(2, Data.Ok(await available()).Count);
    }
}
