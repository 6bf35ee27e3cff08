/*
 * Drives the Upload window. Each test builds a second composition with Program.CreateServices.
 * XDG_CONFIG_HOME still points at the App's folder, so both compositions share one
 * appsettings.json and one log folder, and a change made through one shows in the other. Private
 * members of the form are reached by reflection, and modal message boxes are closed by a timer.
 */
using System.Reflection;
using DorsaNo.Uploader.Application.Configuration;
using DorsaNo.Uploader.Application.Helper;
using DorsaNo.Uploader.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Serilog;

namespace DorsaNo.Uploader.Tests;

/// <summary>
/// The Upload window, each test with a composition of its own, so that the window never takes
/// the events of the shared one.
/// </summary>
[Collection("App")]
public class WindowTests(App app)
{
    /// <summary>
    /// Searches child controls at every depth; Single fails the test when the name is missing or
    /// appears twice.
    /// </summary>
    private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

    [Fact]
    public async Task Start_ShowsSavedSettingsAndFollowsTheSettingsFile()
    {
        await app.LogInAsync();
        var folder = await app.ChooseFolderAsync();
        using var services = Program.CreateServices();
        using var form = services.GetRequiredService<Upload>();
        form.Show();

        Assert.Equal(["Uploader", "Historie", "Instellingen", "Logs"], Find<TabControl>(form, "tabControl1").TabPages.Cast<TabPage>().Select(x => x.Text));
        Assert.Equal(folder, Find<TextBox>(form, "tb_LocalFolder").Text);
        Assert.Equal(App.User, Find<TextBox>(form, "tbUploaderLogin").Text);
        // The password box shows eight asterisks, not the stored password.
        Assert.Equal("********", Find<TextBox>(form, "tbUploaderWachtwoord").Text);

        var settings = services.GetRequiredService<IOptionsMonitor<SftpFileUploadSettings>>();
        var file = ApplicationFileHelper.GetPath("appsettings.json");
        // The configuration was built with reloadOnChange, so editing the file by hand moves the
        // port from 2022 to 2023 in the options monitor after a short delay, hence the polling
        // wait.
        File.WriteAllText(file, File.ReadAllText(file).Replace("2022", "2023"));
        App.WaitFor(() => settings.CurrentValue.Port == 2023);
    }

    [Fact]
    public void Load_FetchesTheHostAndSavesItDecrypted()
    {
        var file = ApplicationFileHelper.GetPath("appsettings.json");
        // Taking the address out of the file leaves the host empty, so the fetch has something to
        // fill in.
        File.WriteAllText(file, File.ReadAllText(file).Replace("127.0.0.1", ""));
        using var services = Program.CreateServices();
        using var form = services.GetRequiredService<Upload>();

        // Off the form's thread, whose synchronisation context nothing pumps here.
        Task.Run(() => (Task)typeof(Upload).GetMethod("UpdateSftpHostAsync", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(form, null)).Wait();

        Assert.Contains("\"Host\": \"127.0.0.1\"", File.ReadAllText(file));
        App.WaitFor(() => services.GetRequiredService<IOptionsMonitor<SftpFileUploadSettings>>().CurrentValue.Host == "127.0.0.1");

        // With the server out of reach, the load handler keeps its error and the stored host.
        var uri = typeof(Upload).GetField("_uploaderUri", BindingFlags.NonPublic | BindingFlags.Static)!;
        var served = uri.GetValue(null);
        uri.SetValue(null, "http://127.0.0.1:1/uploader.txt");
        var context = new LoadContext();
        SynchronizationContext.SetSynchronizationContext(context);
        try
        {
            // Upload_Load is async void. It captures the current context, reports its start and
            // end to it, and posts any exception to it, and that is how LoadContext learns the
            // outcome.
            typeof(Upload).GetMethod("Upload_Load", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(form, [form, EventArgs.Empty]);
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(null);
        }
        App.WaitFor(() => context.Done);
        // The served address is put back before the asserts, so a failing assert does not leave
        // later tests without it.
        uri.SetValue(null, served);
        Assert.Null(context.Error);
        Assert.Contains("\"Host\": \"127.0.0.1\"", File.ReadAllText(file));
    }

    /// <summary>Runs what the async load handler posts at once and keeps what it throws.</summary>
    private sealed class LoadContext : SynchronizationContext
    {
        public Exception? Error;
        public bool Done;

        public override void Post(SendOrPostCallback d, object? state)
        {
            try
            {
                // Runs the callback inline on the posting thread instead of queuing it, so no
                // message loop is needed.
                d(state);
            }
            catch (Exception e)
            {
                Error = e;
            }
        }

        public override void OperationCompleted() => Done = true;
    }

    [Fact]
    public async Task Login_WithTheStoredPasswordUntouched_KeepsIt()
    {
        await app.LogInAsync();
        using var services = Program.CreateServices();
        using var form = services.GetRequiredService<Upload>();
        form.Show();
        var captions = new List<string>();
        // A forms timer keeps ticking inside a message box's modal loop, so it can close the box
        // and let PerformClick return.
        using var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (_, _) =>
        {
            foreach (var box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(x => x != form).ToList())
            {
                captions.Add(box.Text);
                box.Close();
            }
        };
        timer.Start();

        // The Instellingen tab is selected first, because PerformClick does nothing for a button
        // that cannot be selected, such as one on a hidden tab page.
        Find<TabControl>(form, "tabControl1").SelectedIndex = 2;
        Find<Button>(form, "btn_login").PerformClick();

        Assert.Equal(["Succes"], captions);
        var saved = app.Get<IOptionsMonitor<SftpFileUploadSettings>>();
        // The asterisks must not be saved as the password: the stored value must still decrypt to
        // the real one.
        App.WaitFor(() => EncryptionHelper.TryDecryptPassword(saved.CurrentValue.Password) == App.Password);
    }

    [Fact]
    public void Logs_RefreshShowsTheNewestLogWhileSerilogHoldsItOpen()
    {
        using var services = Program.CreateServices();
        using var form = services.GetRequiredService<Upload>();
        form.Show();
        Find<TabControl>(form, "tabControl1").SelectedIndex = 3;
        var marker = Guid.NewGuid().ToString();
        // Serilog keeps today's file open while the form reads it, so the form must share the file
        // with the writer.
        Log.Information("Marker {marker}", marker);

        Find<Button>(form, "refreshLogFiles").PerformClick();

        Assert.StartsWith($"FTPlog{DateTime.Now:yyyyMMdd}", Find<ComboBox>(form, "logFilesComboBox").Text);
        Assert.Contains(marker, Find<TextBox>(form, "logContentsTextBox").Text);
        Assert.True(Find<Button>(form, "copyLogFileButton").Enabled);
    }

    [Fact]
    public void Tray_CloseHidesTheWindowAndAfsluitenEndsIt()
    {
        using var services = Program.CreateServices();
        var form = services.GetRequiredService<Upload>();
        form.Show();

        // Closing only hides the window. The tray menu shows it again, and trayMenuItemClose
        // disposes it, which is why this form is not in a using.
        form.Close();
        Assert.False(form.Visible);
        Assert.False(form.IsDisposed);

        var menu = (ContextMenuStrip)typeof(Upload).GetField("trayMenu", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(form);
        menu.Items["trayMenuItemOpen"].PerformClick();
        Assert.True(form.Visible);
        menu.Items["trayMenuItemClose"].PerformClick();
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void Link_OpensTheSiteInTheDefaultBrowser()
    {
        var bin = App.NewFolder();
        var opened = Path.Combine(bin, "opened");
        // A shell script named xdg-open, placed first on PATH, writes the address it receives to a
        // file instead of opening a browser.
        File.WriteAllText(Path.Combine(bin, "xdg-open"), $"#!/bin/sh\necho \"$1\" > {opened}\n");
        System.Diagnostics.Process.Start("chmod", $"+x {bin}/xdg-open").WaitForExit();
        Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
        using var services = Program.CreateServices();
        using var form = services.GetRequiredService<Upload>();

        Find<StatusStrip>(form, "statusStrip1").Items["toolStripStatusLabel2"].PerformClick();

        // The launch runs in another process, so the test polls for the recorded address.
        App.WaitFor(() => File.Exists(opened) && File.ReadAllText(opened).Trim() == "https://www.dorsano.nl");
    }
}
