/*
 * Tests SFTP login through the shared App: checking the password against the server, storing it
 * encrypted, and the messages for a wrong password or an empty host. Each test logs in first,
 * since an earlier test may have left other settings behind.
 */
using DorsaNo.Uploader.Application.Configuration;
using DorsaNo.Uploader.Application.Helper;
using DorsaNo.Uploader.Application.Service;
using Microsoft.Extensions.Options;

namespace DorsaNo.Uploader.Tests;

[Collection("App")]
public class LoginTests(App app)
{
    [Fact]
    public async Task Login_SavesTheEncryptedPasswordAndConnects()
    {
        await app.LogInAsync();
        var uploader = app.Get<FileUploaderService>();
        Assert.Null(uploader.ValidateUserPassword(App.User, App.Password));

        // Saving the same login writes the settings file again, so the test waits for the
        // reconnect that follows before it reads what was stored.
        await App.ChangeAndWaitAsync(() => app.Get<AppSettingsService>().UpdateLogin(App.User, App.Password),
            h => uploader.OnReadyChanged += h, h => uploader.OnReadyChanged -= h, "Verbonden met SFTP");

        var saved = app.Get<IOptionsMonitor<SftpFileUploadSettings>>().CurrentValue;
        Assert.NotEqual(App.Password, saved.Password);
        Assert.Equal(App.Password, EncryptionHelper.TryDecryptPassword(saved.Password));
        Assert.True(uploader.Ready);
    }

    [Fact]
    public async Task Login_WithAWrongPasswordOrNoHost_GivesTheMessage()
    {
        await app.LogInAsync();
        var uploader = app.Get<FileUploaderService>();
        Assert.Equal("Gebruikersnaam en/of wachtwoord zijn onjuist voor verbinden met SFTP", uploader.ValidateUserPassword(App.User, "fout"));

        await App.ChangeAndWaitAsync(() => app.Get<AppSettingsService>().UpdateHost(""),
            h => uploader.OnReadyChanged += h, h => uploader.OnReadyChanged -= h, "SFTP host is niet gezet");
        Assert.Equal("Kan niet verbinden met sftp, adres ontbreekt", uploader.ValidateUserPassword(App.User, App.Password));
    }
}
