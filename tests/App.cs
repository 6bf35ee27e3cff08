using DorsaNo.Uploader.Application.Configuration;
using DorsaNo.Uploader.Application.Helper;
using DorsaNo.Uploader.Application.Service;
using DorsaNo.Uploader.Client;
using Microsoft.Extensions.DependencyInjection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorsaNo.Uploader.Tests;

/// <summary>
/// The program's own composition over an app-data folder of the tests' own, pointed at the
/// stand-ins that stubs/run.sh starts.
/// </summary>
public sealed class App : IDisposable
{
    public static readonly string User = Environment.GetEnvironmentVariable("DORSANO_SFTP_USER")!;
    public static readonly string Password = Environment.GetEnvironmentVariable("DORSANO_SFTP_PASSWORD")!;
    public static readonly string ServerRoot = Environment.GetEnvironmentVariable("DORSANO_SFTP_ROOT")!;

    public ServiceProvider Services { get; }

    public App()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", NewFolder());
        Services = Program.CreateServices();
    }

    public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    public static string NewFolder() =>
        Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    public static void WaitFor(Func<bool> condition)
    {
        var until = DateTime.Now.AddSeconds(10);
        while (!condition() && DateTime.Now < until)
        {
            Thread.Sleep(50);
        }
        Assert.True(condition());
    }

    /// <summary>Logs in with the stand-in's account, all in one write, and waits for the reconnect.</summary>
    public async Task LogInAsync(int port = 2022, string message = "Verbonden met SFTP")
    {
        var uploader = Get<FileUploaderService>();
        var host = await new HttpClient().GetStringAsync(Environment.GetEnvironmentVariable("DORSANO_UPLOADER_URI"));
        await ChangeAndWaitAsync(() => Get<IWritableOptions<AppSettings>>().Update(x =>
            {
                x.Sftp.Host = EncryptionHelper.DecryptHost(host);
                x.Sftp.Username = User;
                x.Sftp.Password = EncryptionHelper.EncryptPassword(Password);
                x.Sftp.Port = port;
            }),
            h => uploader.OnReadyChanged += h, h => uploader.OnReadyChanged -= h, message);
    }

    /// <summary>
    /// Runs a settings change and waits until the service's last report is the one that follows it
    /// and no other has come for a second: every write of the settings file makes both services
    /// test their settings again, a little later.
    /// </summary>
    public static async Task ChangeAndWaitAsync(Action change, Action<FileUploaderService.ReadyChanged> subscribe,
        Action<FileUploaderService.ReadyChanged> unsubscribe, string message)
    {
        var reports = new List<string>();
        FileUploaderService.ReadyChanged handler = state => { lock (reports) reports.Add(state.Message); };
        subscribe(handler);
        try
        {
            change();
            for (int seen = -1, tries = 0; tries < 15; tries++)
            {
                await Task.Delay(1000);
                lock (reports)
                {
                    if (reports.Count == seen && reports.LastOrDefault() == message) return;
                    seen = reports.Count;
                }
            }
            Assert.Fail($"No quiet '{message}' after the change, but: {string.Join(", ", reports)}");
        }
        finally
        {
            unsubscribe(handler);
        }
    }

    public async Task<string> ChooseFolderAsync()
    {
        var folder = NewFolder();
        var watch = Get<FolderWatchService>();
        await ChangeAndWaitAsync(() => Get<AppSettingsService>().SetWatchPath(folder),
            h => watch.OnReadyChanged += h, h => watch.OnReadyChanged -= h, $"Map '{folder}' geselecteerd");
        return folder;
    }

    public void Dispose() => Services.Dispose();
}

[CollectionDefinition("App")]
public class AppCollection : ICollectionFixture<App>;
