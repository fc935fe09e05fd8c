/*
 * MasterDataKit supplies the shared helpers: unique codes, result assertions and factories that
 * create a branch, department, employee or project through the processors. The MasterDataTests
 * then run a round trip for each master-data type against the shared fixture database: add, edit,
 * fetch, list with a filter, a refused add, then remove and check it is gone. Each test builds its
 * own records with fresh random codes, because the database is shared by every test in the
 * "kernel" collection.
 */
using FluentResults;
using TORSATRA.Kernel.Features.Basic.Branches;
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Basic.Suppliers;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Tests;

/// <summary>
/// Result checks and master data that the data and schedule tests share.
/// </summary>
internal static class MasterDataKit
{
    /// <summary>
    /// The code is the first length hex digits of a new Guid, upper-cased; for example, NewCode(5)
    /// gives five characters from 0-9 and A-F. A length above 32 throws, because the range goes
    /// past the 32-character "N" form.
    /// </summary>
    public static string NewCode(int length) => Guid.NewGuid().ToString("N")[..length].ToUpperInvariant();

    /// <summary>
    /// The assertion runs before Value is read, so a failed result reports its joined error
    /// messages instead of throwing from Value.
    /// </summary>
    public static T Ok<T>(Result<T> result)
    {
        Assert.True(result.IsSuccess, string.Join(", ", result.Errors.Select(e => e.Message)));
        return result.Value;
    }

    public static void Ok(Result result) => Assert.True(result.IsSuccess, string.Join(", ", result.Errors.Select(e => e.Message)));

    /// <summary>
    /// Assert.Single fails on zero or several errors, so the result must carry exactly one error,
    /// with this message.
    /// </summary>
    public static void Fails(IResultBase result, string error) => Assert.Equal(error, Assert.Single(result.Errors).Message);

    public static async Task<BranchDto> NewBranch(KernelFixture kernel) =>
        Ok(await kernel.Get<IBranchProcessor>().AddAsync(new AddBranchCommand(NewCode(5), "Branch"), kernel.User, default));

    /// <summary>
    /// Every call creates a new branch, so the department is the only one in that branch.
    /// </summary>
    public static async Task<DepartmentDto> NewDepartment(KernelFixture kernel) =>
        Ok(await kernel.Get<IDepartmentProcessor>().AddAsync(new AddDepartmentCommand("Department", (await NewBranch(kernel)).Id), kernel.User, default));

    /// <summary>
    /// ?? only evaluates its right side when no id is passed, so a department is created only when
    /// none is given.
    /// </summary>
    public static async Task<EmployeeDto> NewEmployee(KernelFixture kernel, Guid? departmentId = null) =>
        Ok(await kernel.Get<IEmployeeProcessor>().AddAsync(new AddEmployeeCommand(NewCode(5), "Employee " + NewCode(4),
            departmentId ?? (await NewDepartment(kernel)).Id), kernel.User, default));

    /// <summary>
    /// Projects get a 15-character code, against 5 for branches and employees.
    /// </summary>
    public static async Task<ProjectDto> NewProject(KernelFixture kernel, Guid? branchId = null) =>
        Ok(await kernel.Get<IProjectProcessor>().AddAsync(new AddProjectCommand(NewCode(15), "Project",
            branchId ?? (await NewBranch(kernel)).Id), kernel.User, default));
}

[Collection("kernel")]
public class MasterDataTests(KernelFixture kernel)
{
    [Fact]
    public async Task BranchIsEditedFetchedAndRemovedAndItsCodeStaysUnique()
    {
        var processor = kernel.Get<IBranchProcessor>();
        var branch = await MasterDataKit.NewBranch(kernel);

        // The edit keeps the branch's own code, so only the name changes and the code stays
        // unique.
        MasterDataKit.Ok(await processor.EditAsync(new EditBranchCommand(branch.Id, branch.Code, "South"), kernel.User, default));
        Assert.Equal("South", MasterDataKit.Ok(await processor.GetAsync(branch.Id, kernel.User, default)).Name);
        // Adding a second branch with an existing code is refused with the duplicate-code error.
        MasterDataKit.Fails(await processor.AddAsync(new AddBranchCommand(branch.Code, "Other"), kernel.User, default), BranchErrors.DuplicateCode);

        MasterDataKit.Ok(await processor.RemoveAsync(branch.Id, kernel.User, default));
        // After removal, fetching the branch by id fails with the not-found error.
        MasterDataKit.Fails(await processor.GetAsync(branch.Id, kernel.User, default), BranchErrors.NotFound);
    }

    [Fact]
    public async Task CalculationPeriodRoundTripAndStartAfterEndIsRefused()
    {
        var processor = kernel.Get<ICalculationPeriodProcessor>();
        var code = MasterDataKit.NewCode(10);
        // The period runs from 1 January to 31 March; the edit below moves its end to 30 June.
        var period = MasterDataKit.Ok(await processor.AddAsync(new AddCalculationPeriodCommand(code, new(2025, 1, 1), new(2025, 3, 31)), kernel.User, default));

        MasterDataKit.Ok(await processor.EditAsync(new EditCalculationPeriodCommand(period.Id, code, new(2025, 1, 1), new(2025, 6, 30)), kernel.User, default));
        Assert.Equal(new DateOnly(2025, 6, 30), MasterDataKit.Ok(await processor.GetAsync(period.Id, kernel.User, default)).PeriodEnd);
        Assert.Contains(MasterDataKit.Ok(await processor.GetAllAsync(kernel.User, default)), p => p.Id == period.Id);
        // A start of 1 February after an end of 1 January is refused. The code is fresh so that
        // only the dates can be at fault.
        MasterDataKit.Fails(await processor.AddAsync(new AddCalculationPeriodCommand(MasterDataKit.NewCode(10), new(2025, 2, 1), new(2025, 1, 1)), kernel.User, default),
            "KernelError.CalculationPeriod.Dates.Invalid");

        MasterDataKit.Ok(await processor.RemoveAsync(period.Id, kernel.User, default));
        Assert.DoesNotContain(MasterDataKit.Ok(await processor.GetAllAsync(kernel.User, default)), p => p.Id == period.Id);
    }

    [Fact]
    public async Task DepartmentRoundTripAndEmptyNameIsRefused()
    {
        var processor = kernel.Get<IDepartmentProcessor>();
        var department = await MasterDataKit.NewDepartment(kernel);

        MasterDataKit.Ok(await processor.EditAsync(new EditDepartmentCommand(department.Id, "Sales", department.BranchId), kernel.User, default));
        Assert.Equal("Sales", MasterDataKit.Ok(await processor.GetAsync(department.Id, kernel.User, default)).Name);
        // The department's branch was created only for it, so listing by that branch returns
        // exactly this one id.
        Assert.Equal([department.Id], MasterDataKit.Ok(await processor.GetAllAsync(new GetDepartmentRecordsCommand(department.BranchId), kernel.User, default)).Select(d => d.Id));
        // An empty name is refused with the missing-name error.
        MasterDataKit.Fails(await processor.AddAsync(new AddDepartmentCommand("", department.BranchId), kernel.User, default), "KernelError.Department.Name.Missing");

        MasterDataKit.Ok(await processor.RemoveAsync(department.Id, kernel.User, default));
        // After removal the branch holds no department, so the list is empty.
        Assert.Empty(MasterDataKit.Ok(await processor.GetAllAsync(new GetDepartmentRecordsCommand(department.BranchId), kernel.User, default)));
    }

    [Fact]
    public async Task EmployeeRoundTripFiltersOnActiveAndEmptyCodeIsRefused()
    {
        var processor = kernel.Get<IEmployeeProcessor>();
        var employee = await MasterDataKit.NewEmployee(kernel);
        // The query is limited to the employee's department, which holds only this employee, so
        // each filter's result is exact.
        var byDepartment = (DataFilter filter) => processor.GetAllAsync(new GetEmployeeRecordsCommand(filter, employee.DepartmentId), kernel.User, default);

        // The false argument makes the employee inactive; the filter checks below depend on it.
        MasterDataKit.Ok(await processor.EditAsync(new EditEmployeeCommand(employee.Id, employee.Code, "Ana", false, employee.DepartmentId), kernel.User, default));
        var fetched = MasterDataKit.Ok(await processor.GetAsync(employee.Id, kernel.User, default));
        Assert.Equal(("Ana", false, employee.DepartmentId), (fetched.Name, fetched.IsActive, fetched.Department.Id));
        // With the only employee now inactive, ActiveOnly returns nothing and InactiveOnly returns
        // just this one.
        Assert.Empty(MasterDataKit.Ok(await byDepartment(DataFilter.ActiveOnly)));
        Assert.Equal([employee.Id], MasterDataKit.Ok(await byDepartment(DataFilter.InactiveOnly)).Select(e => e.Id));
        // An empty code is refused with the missing-code error.
        MasterDataKit.Fails(await processor.AddAsync(new AddEmployeeCommand("", "Bob", employee.DepartmentId), kernel.User, default), "KernelError.Employee.Code.Missing");

        MasterDataKit.Ok(await processor.RemoveAsync(employee.Id, kernel.User, default));
        Assert.Empty(MasterDataKit.Ok(await byDepartment(DataFilter.All)));
    }

    [Fact]
    public async Task ProjectRoundTripFiltersOnActiveAndDuplicateCodeIsRefused()
    {
        var processor = kernel.Get<IProjectProcessor>();
        var project = await MasterDataKit.NewProject(kernel);
        // Projects are listed per branch; NewProject created a branch of its own, so it holds only
        // this project.
        var byBranch = (DataFilter filter) => processor.GetAllAsync(new GetProjectRecordsCommand(filter, project.BranchId), kernel.User, default);

        MasterDataKit.Ok(await processor.EditAsync(new EditProjectCommand(project.Id, project.Code, "Bridge", false, project.BranchId), kernel.User, default));
        var fetched = MasterDataKit.Ok(await processor.GetAsync(project.Id, kernel.User, default));
        Assert.Equal(("Bridge", false, project.BranchId), (fetched.Name, fetched.IsActive, fetched.Branch.Id));
        Assert.Empty(MasterDataKit.Ok(await byBranch(DataFilter.ActiveOnly)));
        Assert.Equal([project.Id], MasterDataKit.Ok(await byBranch(DataFilter.InactiveOnly)).Select(p => p.Id));
        // Reusing the project's code within the same branch is refused with the duplicate-code
        // error.
        MasterDataKit.Fails(await processor.AddAsync(new AddProjectCommand(project.Code, "Other", project.BranchId), kernel.User, default), "KernelError.Project.Code.Duplicate");

        MasterDataKit.Ok(await processor.RemoveAsync(project.Id, kernel.User, default));
        Assert.Empty(MasterDataKit.Ok(await byBranch(DataFilter.All)));
    }

    [Fact]
    public async Task SupplierRoundTripFiltersOnActiveAndEmptyNameIsRefused()
    {
        var processor = kernel.Get<ISupplierProcessor>();
        var code = MasterDataKit.NewCode(10);
        // Suppliers belong to no branch, so every list below includes suppliers from other tests;
        // the checks use Contains and DoesNotContain instead of exact lists.
        var supplier = MasterDataKit.Ok(await processor.AddAsync(new AddSupplierCommand(code, "Acme"), kernel.User, default));

        MasterDataKit.Ok(await processor.EditAsync(new EditSupplierCommand(supplier.Id, code, "Acme Ltd", false), kernel.User, default));
        var fetched = MasterDataKit.Ok(await processor.GetAsync(supplier.Id, kernel.User, default));
        Assert.Equal(("Acme Ltd", false), (fetched.Name, fetched.IsActive));
        Assert.DoesNotContain(MasterDataKit.Ok(await processor.GetAllAsync(new GetSupplierRecordsCommand(DataFilter.ActiveOnly), kernel.User, default)), x => x.Id == supplier.Id);
        Assert.Contains(MasterDataKit.Ok(await processor.GetAllAsync(new GetSupplierRecordsCommand(DataFilter.InactiveOnly), kernel.User, default)), x => x.Id == supplier.Id);
        // The code is fresh, so the empty name is the only reason for refusal.
        MasterDataKit.Fails(await processor.AddAsync(new AddSupplierCommand(MasterDataKit.NewCode(10), ""), kernel.User, default), "KernelError.Supplier.Name.Missing");

        MasterDataKit.Ok(await processor.RemoveAsync(supplier.Id, kernel.User, default));
        Assert.DoesNotContain(MasterDataKit.Ok(await processor.GetAllAsync(new GetSupplierRecordsCommand(DataFilter.All), kernel.User, default)), x => x.Id == supplier.Id);
    }
}
