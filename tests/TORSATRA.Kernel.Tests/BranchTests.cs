/*
 * Adds a branch through the branch processor of the shared kernel and checks that the full list
 * contains it with its id, code and name. The list may also hold branches added by other tests,
 * hence Contains rather than an exact match.
 */
using TORSATRA.Kernel.Features.Basic.Branches;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class BranchTests(KernelFixture kernel)
{
    [Fact]
    public async Task AddedBranchIsListed()
    {
        var processor = kernel.Get<IBranchProcessor>();

        var added = await processor.AddAsync(new AddBranchCommand("B1", "North"), kernel.User, default);
        Assert.True(added.IsSuccess, string.Join(", ", added.Errors.Select(e => e.Message)));

        var all = await processor.GetAllAsync(kernel.User, default);
        Assert.Contains(all.Value, b => b.Id == added.Value.Id && b.Code == "B1" && b.Name == "North");
    }
}
