/*
 * Reads and writes per-employee settings through the settings processor, acting as that employee.
 * An employee with nothing stored reads the defaults, and a set is read back unchanged. Reading
 * another employee's settings with the fixture's user is refused, even though the licence checked
 * in the rights tests grants every right.
 */
using TORSATRA.Kernel.Features.Application.UserSettings;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class UserSettingsTests(KernelFixture kernel)
{
    [Fact]
    public async Task SettingsStartAtDefaultsAndKeepWhatIsSet()
    {
        var employeeId = (await MasterDataKit.NewEmployee(kernel)).Id;
        var user = new KernelFixture.TestUser(employeeId);
        var settings = kernel.Get<IUserSettingsProcessor>();

        // A new employee with nothing stored gets the default theme and the two default numbers 9
        // and 8.
        Assert.Equal(new UserSettingsDto("material-base", 9, 8), (await settings.GetAsync(new GetUserSettingsCommand(employeeId), user, default)).Value);
        // The caller is a user made for the same employee, so the write is for the caller's own
        // settings.
        var set = await settings.SetAsync(new SetUserSettingsCommand(employeeId, "dark", 5, 6), user, default);
        Assert.True(set.IsSuccess, string.Join(", ", set.Errors.Select(e => e.Message)));
        Assert.Equal(new UserSettingsDto("dark", 5, 6), (await settings.GetAsync(new GetUserSettingsCommand(employeeId), user, default)).Value);
    }

    [Fact]
    public async Task AnotherEmployeesSettingsAreRefused()
    {
        var employeeId = (await MasterDataKit.NewEmployee(kernel)).Id;
        var read = await kernel.Get<IUserSettingsProcessor>().GetAsync(new GetUserSettingsCommand(employeeId), kernel.User, default);
        // Exactly one error comes back, carrying the rights-conflict key.
        Assert.Equal("Common.RightsConflict", Assert.Single(read.Errors).Message);
    }
}
