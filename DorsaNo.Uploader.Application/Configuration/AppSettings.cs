/*
 * Settings tree serialized to appsettings.json; every property starts non-null, so a new instance
 * is a complete default file.
 */
namespace DorsaNo.Uploader.Application.Configuration;

public class AppSettings
{
    public FolderWatchSettings FolderWatch { get; set; } = new();
    public SftpFileUploadSettings Sftp { get; set; } = new();
}

public class FolderWatchSettings
{
    public string FolderPath { get; set; } = string.Empty;
}

public class SftpFileUploadSettings
{
    public string Username { get; set; } = string.Empty;
    /// <summary>
    /// Holds the Base64 output of EncryptPassword, not the plain password.
    /// </summary>
    public string Password { get; set; } = string.Empty;
    public string Host { get; set; } = string.Empty;
    public int Port { get; set; } = 2022;
}
