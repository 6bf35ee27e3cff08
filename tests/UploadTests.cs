/*
 * Drives the folder watcher's scan-and-upload pass directly, against the SFTP server whose files
 * lie under ServerRoot. Each test chooses a new folder and logs in. It then puts files in
 * Upload/SinglePage and calls CheckFoldersAsync, which finishes its work before it returns, so the
 * result can be checked at once. The status test changes the connectivity address through an
 * environment variable and then puts it back.
 */
using System.Reflection;
using System.Text;
using DorsaNo.Uploader.Application.Handler;
using DorsaNo.Uploader.Application.Service;

namespace DorsaNo.Uploader.Tests;

[Collection("App")]
public class UploadTests(App app)
{
    private static string Scan(string folder, string name, bool finished = true)
    {
        var path = Path.Combine(folder, "Upload", "SinglePage", name);
        // Writes a PDF header and 2000 filler bytes in ASCII. Only when finished is set does the
        // file end in the %%EOF marker; without it the watcher leaves the file in Upload.
        File.WriteAllText(path, "%PDF-1.4\n" + new string('x', 2000) + (finished ? "\n%%EOF\n" : "\n"), Encoding.ASCII);
        return path;
    }

    [Fact]
    public async Task Upload_SendsTheFileAndMovesItToSynced()
    {
        var folder = await app.ChooseFolderAsync();
        await app.LogInAsync();
        var name = Guid.NewGuid() + ".pdf";
        var scan = Scan(folder, name);
        var uploaded = new List<string>();
        FolderWatchService.FileUploaded handler = (fileName, _, success) => uploaded.Add(fileName + success);
        app.Get<FolderWatchService>().OnFileUploaded += handler;

        await app.Get<FolderWatchService>().CheckFoldersAsync();

        // The handler is removed before the asserts, so a failing assert leaves no listener on the
        // shared service.
        app.Get<FolderWatchService>().OnFileUploaded -= handler;
        Assert.Equal(File.ReadAllText(Path.Combine(folder, "Synced", "SinglePage", name)), File.ReadAllText(Path.Combine(App.ServerRoot, "SinglePage", name)));
        Assert.False(File.Exists(scan));
        Assert.Equal([name + true], uploaded);
    }

    [Fact]
    public async Task Upload_SameNameTwice_GetsUniqueNamesOnTheServerAndInSynced()
    {
        var folder = await app.ChooseFolderAsync();
        await app.LogInAsync();
        var name = Guid.NewGuid().ToString();

        Scan(folder, name + ".pdf");
        await app.Get<FolderWatchService>().CheckFoldersAsync();
        Scan(folder, name + ".pdf");
        await app.Get<FolderWatchService>().CheckFoldersAsync();

        // The second file with the same name goes up as name (0).pdf, and the local copy in Synced
        // takes that name too.
        Assert.True(File.Exists(Path.Combine(App.ServerRoot, "SinglePage", name + " (0).pdf")));
        Assert.True(File.Exists(Path.Combine(folder, "Synced", "SinglePage", name + " (0).pdf")));
    }

    [Fact]
    public async Task FilesThatCannotGo_StayInUpload()
    {
        var folder = await app.ChooseFolderAsync();
        await app.LogInAsync();
        var text = Scan(folder, "notitie.txt");
        var unfinished = Scan(folder, "half.pdf", finished: false);
        await app.Get<FolderWatchService>().CheckFoldersAsync();
        Assert.True(File.Exists(text));
        Assert.True(File.Exists(unfinished));

        var waiting = Scan(folder, "klaar.pdf");
        // An already cancelled token must leave the file in place and set the static client gate,
        // read by reflection, back to a count of 1.
        await app.Get<FolderWatchService>().CheckFoldersAsync(new CancellationToken(true));
        Assert.True(File.Exists(waiting));
        var gate = (SemaphoreSlim)typeof(FileUploaderService).GetField("_clientSemaphore", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null);
        Assert.Equal(1, gate.CurrentCount);

        // Port 1 makes the connection fail, so the file must wait until a normal login follows.
        await app.LogInAsync(port: 1, message: "Verbindingsfout met SFTP");
        await app.Get<FolderWatchService>().CheckFoldersAsync();
        Assert.True(File.Exists(waiting));

        await app.LogInAsync();
        await app.Get<FolderWatchService>().CheckFoldersAsync();
        Assert.False(File.Exists(waiting));
    }

    [Fact]
    public async Task Status_IsReadyOnlyWithFolderInternetAndSftp()
    {
        await app.ChooseFolderAsync();
        await app.LogInAsync();
        var status = app.Get<UploadStatusHandler>();
        await status.CheckInternetConnectedAsync();
        Assert.True(status.ReadyToUpload);

        var uri = Environment.GetEnvironmentVariable("DORSANO_CONNECTIVITY_URI");
        Environment.SetEnvironmentVariable("DORSANO_CONNECTIVITY_URI", "http://127.0.0.1:1/");
        try
        {
            await status.CheckInternetConnectedAsync();
            Assert.False(status.InternetConnected);
            Assert.False(status.ReadyToUpload);
        }
        finally
        {
            // Restored in finally, so a failing assert still leaves later checks the working
            // address.
            Environment.SetEnvironmentVariable("DORSANO_CONNECTIVITY_URI", uri);
        }
        await status.CheckInternetConnectedAsync();
        Assert.True(status.InternetConnected);

        await app.LogInAsync(port: 1, message: "Verbindingsfout met SFTP");
        Assert.False(status.ReadyToUpload);
    }
}
