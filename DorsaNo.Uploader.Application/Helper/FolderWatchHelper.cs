/*
 * Lays out the fixed folder structure under a chosen root and decides which files qualify for
 * upload. Each of three categories gets an Upload folder and a matching Synced folder, created if
 * absent and returned as pairs.
 */
using System.IO;
using DorsaNo.Uploader.Application.Model;

namespace DorsaNo.Uploader.Application.Helper;

public static class FolderWatchHelper
{
    public static List<WatchFolder> GenerateWatchFolderPaths(string localFolder)
    {
        // Paths are joined with backslashes, so C:\Scans gives C:\Scans\Upload\SinglePage.
        string singlePagePath = localFolder + @"\Upload\SinglePage";
        string scheidingsvelFolderPath = localFolder + @"\Upload\Scheidingsvel";
        string scheidingscodeFolderPath = localFolder + @"\Upload\Scheidingscode";

        string syncedSinglePagePath = localFolder + @"\Synced\SinglePage";
        string syncedScheidingsvelFolderPath = localFolder + @"\Synced\Scheidingsvel";
        string syncedScheidingscodeFolderPath = localFolder + @"\Synced\Scheidingscode";

        List<string> folders =
        [
            singlePagePath,
            scheidingsvelFolderPath,
            scheidingscodeFolderPath,

            syncedSinglePagePath,
            syncedScheidingsvelFolderPath,
            syncedScheidingscodeFolderPath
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
            new WatchFolder(scheidingsvelFolderPath, syncedScheidingsvelFolderPath),
            new WatchFolder(scheidingscodeFolderPath, syncedScheidingscodeFolderPath)
        ];
    }

    public static bool IsFileAllowed(string fileName)
    {
        // The name is lowercased first, so scan.TIF matches .tif, while scan.pdf.bak is rejected
        // because only the last extension counts.
        return GetAllowedFileExtensions().Contains(Path.GetExtension(fileName.ToLower()));
    }

    public static List<string> GetAllowedFileExtensions()
    {
        // A new list is built on every call.
        return [".pdf", ".tiff", ".tif"];
    }
}
