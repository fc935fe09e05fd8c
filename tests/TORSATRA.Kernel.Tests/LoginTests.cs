/*
 * Exercises the login processor end to end for a new employee. A magic guid is created and
 * checked, then used once to set a name and password. Login is shown as enabled and the employee
 * appears among the authorized users. A second employee's attempt to take the same name fails, the
 * credentials log in, and so do the built-in desktop credentials. After removal the login is
 * disabled and the old password no longer works. A separate test shows a four-character password
 * refused with the too-short error.
 */
using TORSATRA.Kernel.Features.Application.ApplicationLogin;
using TORSATRA.Shared.General.Constants;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class LoginTests(KernelFixture kernel)
{
    [Fact]
    public async Task LoginIsSetUpByMagicGuidUsedAndRemoved()
    {
        var employeeId = (await MasterDataKit.NewEmployee(kernel)).Id;
        var login = kernel.Get<IApplicationLoginProcessor>();
        // The login name is built from the first eight hex digits of the new employee's id, so it
        // does not clash with names that other tests set in the same database.
        var loginname = "u" + employeeId.ToString("N")[..8];

        var magicGuid = await login.CreateMagicGuidAsync(new CreateMagicGuidCommand(employeeId), kernel.User, default);
        Assert.True((await login.CheckMagicGuid(new CheckMagicGuidCommand(magicGuid.Value), default)).Value);
        var set = await login.SetByMagicGuidAsync(new SetByMagicGuidCommand(magicGuid.Value, loginname, "Secret#123"), default);
        Assert.True(set.IsSuccess, string.Join(", ", set.Errors.Select(e => e.Message)));
        Assert.True((await login.IsUserLoginEnabledAsync(new CanUserLoginCommand(employeeId), kernel.User, default)).Value);
        Assert.Contains((await login.GetAuthorizedUsersAsync(kernel.User, default)).Value, u => u.Id == employeeId);
        // The second employee gets their own valid magic guid, so the only cause of refusal left
        // is the login name already in use.
        var other = await login.CreateMagicGuidAsync(new CreateMagicGuidCommand((await MasterDataKit.NewEmployee(kernel)).Id), kernel.User, default);
        var taken = await login.SetByMagicGuidAsync(new SetByMagicGuidCommand(other.Value, loginname, "Secret#456"), default);
        Assert.Equal("ApplicationLogin.LoginName.Exists", Assert.Single(taken.Errors).Message);

        var loggedIn = await login.LoginAsync(new LoginCommand(loginname, "Secret#123"), default);
        Assert.Equal(employeeId, loggedIn.Value.EmployeeId);
        // The desktop credentials are constants that log in as a fixed employee id, not as any
        // employee the test created.
        var desktop = await login.LoginAsync(new LoginCommand(ConfigConstants.DesktopLoginName, ConfigConstants.DesktopLoginPassword), default);
        Assert.Equal(ConfigConstants.DesktopEmployeeGuid, desktop.Value.EmployeeId);

        // After removal the same name and password must fail to log in, not only show the employee
        // as disabled.
        Assert.True((await login.RemoveLoginCredentialsAsync(new RemoveLoginCredentialsCommand(employeeId), kernel.User, default)).Value);
        Assert.False((await login.IsUserLoginEnabledAsync(new CanUserLoginCommand(employeeId), kernel.User, default)).Value);
        Assert.True((await login.LoginAsync(new LoginCommand(loginname, "Secret#123"), default)).IsFailed);
    }

    [Fact]
    public async Task TooShortPasswordIsRefused()
    {
        var employeeId = (await MasterDataKit.NewEmployee(kernel)).Id;
        var login = kernel.Get<IApplicationLoginProcessor>();
        var magicGuid = await login.CreateMagicGuidAsync(new CreateMagicGuidCommand(employeeId), kernel.User, default);

        // "Ab#1" has four characters; Assert.Single requires the too-short error to be the only
        // complaint.
        var set = await login.SetByMagicGuidAsync(new SetByMagicGuidCommand(magicGuid.Value, "someone", "Ab#1"), default);
        Assert.Equal(ApplicationLoginErrors.PasswordTooShort, Assert.Single(set.Errors).Message);
    }
}
