using System.IO;
using DorsaNo.Uploader.Application.Model;

namespace DorsaNo.Uploader.Application.Helper;

public static class FolderWatchHelper
{
    public static List<WatchFolder> GenerateWatchFolderPaths(string localFolder)
    {
        string singlePagePath = localFolder + @"\Upload\SinglePage";
        string styleBfFolderPath = localFolder + @"\Upload\Scheidingsvel";
        string styleBcFolderPath = localFolder + @"\Upload\Scheidingscode";

        string syncedSinglePagePath = localFolder + @"\Synced\SinglePage";
        string syncedStyleBfFolderPath = localFolder + @"\Synced\Scheidingsvel";
        string syncedStyleBcFolderPath = localFolder + @"\Synced\Scheidingscode";

        List<string> folders =
        [
            singlePagePath,
            styleBfFolderPath,
            styleBcFolderPath,

            syncedSinglePagePath,
            syncedStyleBfFolderPath,
            syncedStyleBcFolderPath
        ];

        // Ensure folders exist
        foreach (string folder in folders)
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        return
        [
            new WatchFolder(singlePagePath, syncedSinglePagePath),
            new WatchFolder(styleBfFolderPath, syncedStyleBfFolderPath),
            new WatchFolder(styleBcFolderPath, syncedStyleBcFolderPath)
        ];
    }

    public static bool IsFileAllowed(string fileName)
    {
        return GetAllowedFileExtensions().Contains(Path.GetExtension(fileName.ToLower()));
    }

    public static List<string> GetAllowedFileExtensions()
    {
        return [".pdf", ".tiff", ".tif"];
    }
}
