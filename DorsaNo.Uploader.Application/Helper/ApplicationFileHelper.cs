/*
 * Resolves paths under a DorsaNo folder in the user's roaming application data and prepares that
 * folder on startup. Initialize must run before settings are saved, since writes there fail if the
 * folder is missing.
 */
using System.IO;
using System.Text.Json;
using DorsaNo.Uploader.Application.Configuration;

namespace DorsaNo.Uploader.Application.Helper;

public static class ApplicationFileHelper
{
    private static readonly string _basePath =
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DorsaNo");

    public static string GetPath(string relativePath)
    {
        return Path.Combine(_basePath, relativePath);
    }

    public static void Initialize()
    {
        CreateDirectoryIfNotExist(GetPath(string.Empty));
        CreateDirectoryIfNotExist(GetPath("Logs"));

        string appSettingsPath = GetPath("appsettings.json");

        // An existing file is left untouched; only a missing one gets the defaults, such as port
        // 2022 and an empty folder path.
        if (!File.Exists(appSettingsPath))
        {
            string? jsonString = JsonSerializer.Serialize(new AppSettings());

            File.WriteAllText(appSettingsPath, jsonString);
        }
    }

    private static void CreateDirectoryIfNotExist(string basePath)
    {
        if (!Directory.Exists(basePath))
        {
            Directory.CreateDirectory(basePath);
        }
    }
}
