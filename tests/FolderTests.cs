/*
 * Tests the watch folder through the shared App. Choosing a folder builds its subfolders, the
 * static validator returns its messages, and the counts cover the files waiting to go. Any test
 * that needs a folder chooses a fresh one, because other test classes may have changed the one
 * before.
 */
using DorsaNo.Uploader.Application.Service;

namespace DorsaNo.Uploader.Tests;

[Collection("App")]
public class FolderTests(App app)
{
    [Fact]
    public async Task ChoosingAFolder_CreatesTheUploadAndSyncedFolders()
    {
        var folder = await app.ChooseFolderAsync();

        foreach (var sub in new[] { "Upload", "Synced" })
        {
            foreach (var name in new[] { "SinglePage", "Scheidingsvel", "Scheidingscode" })
            {
                Assert.True(Directory.Exists(Path.Combine(folder, sub, name)), $"{sub}/{name}");
            }
        }
        Assert.True(app.Get<FolderWatchService>().Ready);
    }

    [Fact]
    public void ValidateWatchFolder_RejectsAnEmptyOrMissingFolderAndKeepsTheFilesInIt()
    {
        // A folder made of one space already counts as empty.
        Assert.Equal("Map mag niet leeg zijn", FolderWatchService.ValidateWatchFolder(" "));
        Assert.Equal("Map bestaat niet", FolderWatchService.ValidateWatchFolder(Path.Combine(App.NewFolder(), "weg")));
        var folder = App.NewFolder();
        File.WriteAllText(Path.Combine(folder, "test.txt"), "notities");
        // Null means the folder is accepted, and the next check shows that validating leaves its
        // files alone.
        Assert.Null(FolderWatchService.ValidateWatchFolder(folder));
        Assert.Equal("notities", File.ReadAllText(Path.Combine(folder, "test.txt")));
    }

    [Fact]
    public async Task Counts_SkipAMissingFolder()
    {
        var folder = await app.ChooseFolderAsync();
        File.WriteAllText(Path.Combine(folder, "Upload", "SinglePage", "notitie.txt"), "1234");
        // With Scheidingsvel gone, the counts skip it instead of failing: one file of four ASCII
        // bytes remains.
        Directory.Delete(Path.Combine(folder, "Upload", "Scheidingsvel"));

        Assert.Equal((1, 4L), app.Get<FolderWatchService>().GetWatchFolderCounts());
    }
}
