/*
 * Runs the three schedule-item processors through one helper that adds, edits, fetches, lists and
 * removes an item, then checks each kind's own refusal. The helper gets the processor calls as
 * delegates already bound to the fixture's user, so it works for any of the three. It returns the
 * description it used, which lets the vacation test reuse it once the item is gone. All tests here
 * share the one kernel fixture of the "kernel" collection, so descriptions carry a fresh code to
 * stay apart from data other tests leave behind.
 */
using FluentResults;
using TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class ScheduleItemTests(KernelFixture kernel)
{
    /// <summary>
    /// Adds, edits, fetches, lists and removes one item; returns the added item's description.
    /// </summary>
    private static async Task<string> RoundTrip(ScheduleItemType type,
        Func<AddScheduleItemCommand, Task<Result<ScheduleItemDto>>> add,
        Func<EditScheduleItemCommand, Task<Result<ScheduleItemDto>>> edit,
        Func<Guid, Task<Result<ScheduleItemDto>>> get,
        Func<Task<Result<List<ScheduleItemDto>>>> getAll,
        Func<Guid, Task<Result>> remove)
    {
        // The fresh code keeps this description unique across runs on the shared fixture, which
        // matters where duplicate descriptions are refused.
        var description = "Item " + MasterDataKit.NewCode(8);
        // The add command carries no item type, so the assertion after it checks that each
        // processor stamps its own kind on what it stores.
        var item = MasterDataKit.Ok(await add(new AddScheduleItemCommand("W", "#00FF00", description, 8)));
        Assert.Equal(type, item.ItemType);

        // The edit changes every field except the type: code, colour, description and hours (8 to
        // 4). The fetch after it then proves all four were saved and the type was kept.
        MasterDataKit.Ok(await edit(new EditScheduleItemCommand(item.Id, "H", "#0000FF", description + "!", 4)));
        var fetched = MasterDataKit.Ok(await get(item.Id));
        Assert.Equal(("H", "#0000FF", description + "!", 4, type), (fetched.Code, fetched.HtmlColor, fetched.Description, fetched.Hours, fetched.ItemType));
        // The list is read again after removal instead of reusing this result, so the check sees
        // the store as it is after the delete.
        Assert.Contains(MasterDataKit.Ok(await getAll()), i => i.Id == item.Id);

        MasterDataKit.Ok(await remove(item.Id));
        Assert.DoesNotContain(MasterDataKit.Ok(await getAll()), i => i.Id == item.Id);
        // The original description is returned without the "!" added by the edit; after removal it
        // is free again for a new item.
        return description;
    }

    [Fact]
    public async Task EmployeeScheduleItemRoundTripBadColourAndSystemItemsAreRefused()
    {
        var processor = kernel.Get<IEmployeeScheduleItemProcessor>();
        // The default argument on each call is the cancellation token left unset.
        await RoundTrip(ScheduleItemType.Project, c => processor.AddAsync(c, kernel.User, default), c => processor.EditAsync(c, kernel.User, default),
            id => processor.GetAsync(id, kernel.User, default), () => processor.GetAllAsync(kernel.User, default), id => processor.RemoveAsync(id, kernel.User, default));

        // A colour name such as "red" is refused, while the hex form "#00FF00" used in the round
        // trip is accepted.
        MasterDataKit.Fails(await processor.AddAsync(new AddScheduleItemCommand("R", "red", "Red " + MasterDataKit.NewCode(8), 8), kernel.User, default),
            "KernelError.EmployeeScheduleItem.HtmlColor.Invalid");
        // The occupied item is a system entry that exists without this test creating it; its type
        // is ProjectSystem, not Project, and removing it is refused as blocked.
        Assert.Equal(ScheduleItemType.ProjectSystem, MasterDataKit.Ok(await processor.GetAsync(GuidConstants.OccupiedGuid, kernel.User, default)).ItemType);
        MasterDataKit.Fails(await processor.RemoveAsync(GuidConstants.OccupiedGuid, kernel.User, default), "KernelError.EmployeeScheduleItem.Blocked");
    }

    [Fact]
    public async Task VacationScheduleItemRoundTripAndDuplicateDescriptionIsRefused()
    {
        var processor = kernel.Get<IVacationScheduleItemProcessor>();
        var description = await RoundTrip(ScheduleItemType.Vacation, c => processor.AddAsync(c, kernel.User, default), c => processor.EditAsync(c, kernel.User, default),
            id => processor.GetAsync(id, kernel.User, default), () => processor.GetAllAsync(kernel.User, default), id => processor.RemoveAsync(id, kernel.User, default));

        // Adding with the description of the removed item succeeds, so a removed item no longer
        // counts as a duplicate.
        MasterDataKit.Ok(await processor.AddAsync(new AddScheduleItemCommand("V", "#00FF00", description, 8), kernel.User, default));
        // The two commands share only the description; code and colour differ. The refusal
        // therefore rests on the repeated description, whatever the error key names.
        MasterDataKit.Fails(await processor.AddAsync(new AddScheduleItemCommand("X", "#FF00FF", description, 8), kernel.User, default),
            "KernelError.VacationScheduleItem.Code.Duplicate");
        // The not-available entry is a built-in item of type VacationSystem, reachable through the
        // ordinary get call.
        Assert.Equal(ScheduleItemType.VacationSystem, MasterDataKit.Ok(await processor.GetAsync(GuidConstants.NotAvailibleGuid, kernel.User, default)).ItemType);
    }

    [Fact]
    public async Task YearScheduleItemRoundTripAndEmptyDescriptionIsRefused()
    {
        var processor = kernel.Get<IYearScheduleItemProcessor>();
        await RoundTrip(ScheduleItemType.Year, c => processor.AddAsync(c, kernel.User, default), c => processor.EditAsync(c, kernel.User, default),
            id => processor.GetAsync(id, kernel.User, default), () => processor.GetAllAsync(kernel.User, default), id => processor.RemoveAsync(id, kernel.User, default));

        // An empty string counts as a missing description for year items.
        MasterDataKit.Fails(await processor.AddAsync(new AddScheduleItemCommand("Y", "#00FF00", "", 8), kernel.User, default), YearScheduleItemErrors.DescriptionMissing);
    }
}
