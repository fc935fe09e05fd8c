/*
 * Exports the whole database through the system-admin processor and imports it again, checking
 * with branch rows what the import restores. The first test adds a branch before the export and
 * another after it; once the export is imported, only the first is still there. The second test
 * imports two exports in turn to show that each import reads the bytes it is given, and that bytes
 * that are not a database are refused. Because the import replaces the data of the shared kernel
 * fixture, every fact asserted here is about rows these tests create.
 */
using TORSATRA.Kernel.Features.Application.SystemAdmin;
using TORSATRA.Kernel.Features.Basic.Branches;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class SystemAdminTests(KernelFixture kernel)
{
    [Fact]
    public async Task ImportBringsBackTheExportedDatabase()
    {
        var branches = kernel.Get<IBranchProcessor>();
        // The code is the first four hex digits of a new GUID, so branch codes from different runs
        // rarely collide.
        var code = Guid.NewGuid().ToString("N")[..4];
        var before = await branches.AddAsync(new AddBranchCommand("E" + code, "Exported"), kernel.User, default);

        var export = await kernel.Get<ISystemAdminProcessor>().ExportDatabaseAsync(kernel.User, default);
        Assert.True(export.IsSuccess, string.Join(", ", export.Errors.Select(e => e.Message)));
        // The export must begin with the 16-byte SQLite file header, which shows the export is a
        // raw SQLite database file.
        Assert.Equal("SQLite format 3\0"u8.ToArray(), export.Value[..16]);
        // This branch is added after the export, so a working import has to remove it.
        var after = await branches.AddAsync(new AddBranchCommand("A" + code, "Added later"), kernel.User, default);

        var import = await kernel.Get<ISystemAdminProcessor>().ImportDatabaseAsync(new MemoryStream(export.Value), kernel.User, default);
        Assert.True(import.IsSuccess, string.Join(", ", import.Errors.Select(e => e.Message)));
        var all = (await kernel.Get<IBranchProcessor>().GetAllAsync(kernel.User, default)).Value;
        Assert.Contains(all, b => b.Id == before.Value.Id);
        // The branch added before the export survives the import and the later one does not, which
        // shows the stored data was replaced and not merged.
        Assert.DoesNotContain(all, b => b.Id == after.Value.Id);
    }

    [Fact]
    public async Task EachImportReadsItsOwnUploadAndAFileOfAnotherKindFails()
    {
        // Export A is taken before the branch exists and export B after it.
        var exportA = MasterDataKit.Ok(await kernel.Get<ISystemAdminProcessor>().ExportDatabaseAsync(kernel.User, default));
        var branch = await MasterDataKit.NewBranch(kernel);
        var exportB = MasterDataKit.Ok(await kernel.Get<ISystemAdminProcessor>().ExportDatabaseAsync(kernel.User, default));

        MasterDataKit.Ok(await kernel.Get<ISystemAdminProcessor>().ImportDatabaseAsync(new MemoryStream(exportA), kernel.User, default));
        MasterDataKit.Ok(await kernel.Get<ISystemAdminProcessor>().ImportDatabaseAsync(new MemoryStream(exportB), kernel.User, default));
        // The branch is present only if the second import used its own upload, export B, and not
        // the earlier bytes of export A.
        Assert.Contains(MasterDataKit.Ok(await kernel.Get<IBranchProcessor>().GetAllAsync(kernel.User, default)), b => b.Id == branch.Id);
        // Plain text passed as an upload makes the import return a failed result.
        Assert.False((await kernel.Get<ISystemAdminProcessor>().ImportDatabaseAsync(new MemoryStream("not a database"u8.ToArray()), kernel.User, default)).IsSuccess);
    }
}
