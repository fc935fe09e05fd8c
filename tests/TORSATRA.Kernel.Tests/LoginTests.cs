using TORSATRA.Kernel.Features.Application.ApplicationLogin;
using TORSATRA.Kernel.Features.Basic.Branches;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Interfaces;

namespace TORSATRA.Kernel.Tests;

/// <summary>
/// An employee of its own (with its own branch and department) for the application tests.
/// </summary>
internal static class ApplicationTestData
{
    public static async Task<Guid> NewEmployeeAsync(KernelFixture kernel)
    {
        var code = Guid.NewGuid().ToString("N")[..5];
        var branch = await kernel.Get<IBranchProcessor>().AddAsync(new AddBranchCommand(code, "Branch " + code), kernel.User, default);
        var department = await kernel.Get<IDepartmentProcessor>().AddAsync(new AddDepartmentCommand("Department " + code, branch.Value.Id), kernel.User, default);
        var employee = await kernel.Get<IEmployeeProcessor>().AddAsync(new AddEmployeeCommand(code, "Employee " + code, department.Value.Id), kernel.User, default);
        return employee.Value.Id;
    }

    public sealed record User(Guid EmployeeId, string EmployeeName = "Employee") : IUserContext;
}

[Collection("kernel")]
public class LoginTests(KernelFixture kernel)
{
    [Fact]
    public async Task LoginIsSetUpByMagicGuidUsedAndRemoved()
    {
        var employeeId = await ApplicationTestData.NewEmployeeAsync(kernel);
        var login = kernel.Get<IApplicationLoginProcessor>();
        var loginname = "u" + employeeId.ToString("N")[..8];

        var magicGuid = await login.CreateMagicGuidAsync(new CreateMagicGuidCommand(employeeId), kernel.User, default);
        Assert.True((await login.CheckMagicGuid(new CheckMagicGuidCommand(magicGuid.Value), default)).Value);
        var set = await login.SetByMagicGuidAsync(new SetByMagicGuidCommand(magicGuid.Value, loginname, "Secret#123"), default);
        Assert.True(set.IsSuccess, string.Join(", ", set.Errors.Select(e => e.Message)));
        Assert.True((await login.IsUserLoginEnabledAsync(new CanUserLoginCommand(employeeId), kernel.User, default)).Value);
        Assert.Contains((await login.GetAuthorizedUsersAsync(kernel.User, default)).Value, u => u.Id == employeeId);

        var loggedIn = await login.LoginAsync(new LoginCommand(loginname, "Secret#123"), default);
        Assert.Equal(employeeId, loggedIn.Value.EmployeeId);
        var desktop = await login.LoginAsync(new LoginCommand(ConfigConstants.DesktopLoginName, ConfigConstants.DesktopLoginPassword), default);
        Assert.Equal(ConfigConstants.DesktopEmployeeGuid, desktop.Value.EmployeeId);

        Assert.True((await login.RemoveLoginCredentialsAsync(new RemoveLoginCredentialsCommand(employeeId), kernel.User, default)).Value);
        Assert.False((await login.IsUserLoginEnabledAsync(new CanUserLoginCommand(employeeId), kernel.User, default)).Value);
        Assert.True((await login.LoginAsync(new LoginCommand(loginname, "Secret#123"), default)).IsFailed);
    }

    [Fact]
    public async Task TooShortPasswordIsRefused()
    {
        var employeeId = await ApplicationTestData.NewEmployeeAsync(kernel);
        var login = kernel.Get<IApplicationLoginProcessor>();
        var magicGuid = await login.CreateMagicGuidAsync(new CreateMagicGuidCommand(employeeId), kernel.User, default);

        var set = await login.SetByMagicGuidAsync(new SetByMagicGuidCommand(magicGuid.Value, "someone", "Ab#1"), default);
        Assert.Equal(ApplicationLoginErrors.PasswordTooShort, Assert.Single(set.Errors).Message);
    }
}
