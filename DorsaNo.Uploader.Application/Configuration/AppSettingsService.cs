/*
 * Wraps the writable options with named edits, each saved to appsettings.json at once through
 * Update, while Current reads the monitored value.
 */
using DorsaNo.Uploader.Application.Helper;

namespace DorsaNo.Uploader.Application.Configuration;

public class AppSettingsService
{
    private readonly IWritableOptions<AppSettings> _appSettings;
    public AppSettings Current => _appSettings.Value;

    public AppSettingsService(IWritableOptions<AppSettings> appSettings)
    {
        _appSettings = appSettings;
    }

    public void SetWatchPath(string selectedPath)
    {
        _appSettings.Update(x =>
        {
            x.FolderWatch = new FolderWatchSettings { FolderPath = selectedPath };
        });
    }

    public void UpdateLogin(string username, string password)
    {
        _appSettings.Update(x =>
        {
            x.Sftp.Username = username;
            // The password is stored encrypted, and TryDecryptPassword reverses it.
            x.Sftp.Password = EncryptionHelper.EncryptPassword(password);
        });
    }

    public void UpdateHost(string encryptedHostString)
    {
        _appSettings.Update(x =>
        {
            // The host arrives encrypted and is stored decrypted; if decryption fails, DecryptHost
            // returns an empty string and that is saved as the host.
            x.Sftp.Host = EncryptionHelper.DecryptHost(encryptedHostString);
        });
    }
}
