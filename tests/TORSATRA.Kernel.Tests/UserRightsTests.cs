/*
 * Sets, reads and clears an employee's rights through the rights processor, and checks how the
 * rights checker answers under the licence the kernel fixture runs with. The second test shows
 * that, with the licence in use, which is not paid, every right is granted whatever rights rows
 * exist. The third checks that rights for an empty employee ID are refused with one error.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Features.Application.UserRights;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class UserRightsTests(KernelFixture kernel)
{
    [Fact]
    public async Task RightsAreSetReadAndCleared()
    {
        var first = (await MasterDataKit.NewEmployee(kernel)).Id;
        var rights = kernel.Get<IUserRightsProcessor>();

        // The flags are combined bitwise, so a single rights row can hold SystemAdmin and View
        // together.
        var set = await rights.SetAsync(new SetUserRightsCommand(first, UserRightsConstants.ApplicationSettings, UserRightFlags.SystemAdmin | UserRightFlags.View), kernel.User, default);
        Assert.True(set.IsSuccess, string.Join(", ", set.Errors.Select(e => e.Message)));

        var read = await rights.GetAsync(new GetUserRightsCommand(first), kernel.User, default);
        // Reading back gives exactly one row whose flag combination matches what was set.
        Assert.Equal([new UserRightDto(UserRightsConstants.ApplicationSettings, UserRightFlags.SystemAdmin | UserRightFlags.View)], read.Value.UserRights);
        // Once a SystemAdmin flag is stored, the check for a registered administrator answers
        // true.
        Assert.True((await rights.IsAdministratorRegistered(default)).Value);

        // Clearing returns true as its value, and the read after it finds no rows left.
        Assert.True((await rights.ClearUserRightsAsync(new ClearUserRightsCommand(first), kernel.User, default)).Value);
        Assert.Empty((await rights.GetAsync(new GetUserRightsCommand(first), kernel.User, default)).Value.UserRights);
    }

    [Fact]
    public async Task CommunityLicenceGrantsEveryRightEvenWithRightsRows()
    {
        var employeeId = (await MasterDataKit.NewEmployee(kernel)).Id;
        var user = new KernelFixture.TestUser(employeeId);
        var rights = kernel.Get<IUserRightsProcessor>();
        // The employee has no rights rows yet, and the checker still grants Delete on projects.
        Assert.True(kernel.Get<IUserRightChecker>().HasRight(user, UserRightsConstants.Projects, UserRightFlags.Delete));

        await rights.SetAsync(new SetUserRightsCommand(employeeId, UserRightsConstants.Projects, UserRightFlags.View), kernel.User, default);
        // A row that grants only View does not narrow the licence's grant: Delete is still
        // allowed, by both the checker and the processor.
        Assert.True(kernel.Get<IUserRightChecker>().HasRight(user, UserRightsConstants.Projects, UserRightFlags.Delete));
        Assert.True((await rights.HasRightAsync(UserRightsConstants.Projects, UserRightFlags.Delete, user, default)).Value);
        Assert.False(kernel.Get<IApplicationSettingsContext>().LicenseInfo!.IsPaidLicense);
    }

    [Fact]
    public async Task RightsOfNoEmployeeAreRefused()
    {
        var set = await kernel.Get<IUserRightsProcessor>().SetAsync(new SetUserRightsCommand(Guid.Empty, UserRightsConstants.Projects, UserRightFlags.View), kernel.User, default);
        // Exactly one error comes back, and it is the missing-employee error rather than a
        // not-found error.
        Assert.Equal(UserRightErrors.EmployeeIdMissing, Assert.Single(set.Errors).Message);
    }
}
