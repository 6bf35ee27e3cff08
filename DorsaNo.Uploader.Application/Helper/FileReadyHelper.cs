using System.IO;
using System.Text;
using Serilog;

namespace DorsaNo.Uploader.Application.Helper;

public static class FileReadyHelper
{
    public static bool FileIsReadyForUpload(string fileName)
    {
        try
        {
            using FileStream? fileStream = new(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            if (Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
            {
                return CheckPdfEndOfFile(fileStream); // For PDF, check if the file contains "%%EOF" near the end
            }

            return true; // For TIFF, no specific check, assume it's ready
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error checking if file is ready for upload");
            return false;
        }
    }

    private static bool CheckPdfEndOfFile(FileStream stream)
    {
        // Read the last 1024 bytes of the PDF (all of a smaller file) and check for the EOF marker
        stream.Seek(-Math.Min(1024, stream.Length), SeekOrigin.End);
        byte[] buffer = new byte[1024];
        stream.Read(buffer, 0, 1024);

        // Check if the content contains "%%EOF" in ASCII format
        string content = Encoding.ASCII.GetString(buffer);
        return content.Contains("%%EOF");
    }
}
