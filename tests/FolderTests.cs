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
    public void ValidateWatchFolder_RejectsAnEmptyOrMissingFolder()
    {
        Assert.Equal("Map mag niet leeg zijn", FolderWatchService.ValidateWatchFolder(" "));
        Assert.Equal("Map bestaat niet", FolderWatchService.ValidateWatchFolder(Path.Combine(App.NewFolder(), "weg")));
        Assert.Null(FolderWatchService.ValidateWatchFolder(App.NewFolder()));
    }
}
