/*
 * Lists and reads the log files in the Logs folder.
 */
using System.IO;
using DorsaNo.Uploader.Application.Model;

namespace DorsaNo.Uploader.Application.Helper;

public static class LogFileHelper
{
    public static List<LogFileInfo> FindLogs()
    {
        // Subfolders are searched too; each match yields its file name and full path.
        return Directory.GetFiles(ApplicationFileHelper.GetPath("Logs"), "FTPlog*.txt", SearchOption.AllDirectories)
                        .Select(x => new LogFileInfo(Path.GetFileName(x), x)).ToList();
    }
    
    public static string GetLogContents(string logFilePath)
    {
        // FileShare.ReadWrite lets a log still open for writing be read; disposing the reader also
        // closes this stream.
        var textFile = new FileStream(logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        using (var sr = new StreamReader(textFile))
        {
            return sr.ReadToEnd();
        }
    }
}
