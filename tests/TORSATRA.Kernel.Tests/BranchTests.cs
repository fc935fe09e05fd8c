using Microsoft.Extensions.DependencyInjection;
using TORSATRA.Kernel.Features.Basic.Branches;

namespace TORSATRA.Kernel.Tests;

public class BranchTests : IClassFixture<KernelFixture>
{
    private readonly KernelFixture _kernel;

    public BranchTests(KernelFixture kernel) => _kernel = kernel;

    [Fact]
    public async Task AddedBranchIsListed()
    {
        using var scope = _kernel.App.Services.CreateScope();
        var processor = _kernel.Get<IBranchProcessor>(scope);

        var added = await processor.AddAsync(new AddBranchCommand("B1", "North"), _kernel.User, default);
        Assert.True(added.IsSuccess, string.Join(", ", added.Errors.Select(e => e.Message)));

        var all = await processor.GetAllAsync(_kernel.User, default);
        Assert.Contains(all.Value, b => b.Id == added.Value.Id && b.Code == "B1" && b.Name == "North");
    }
}
