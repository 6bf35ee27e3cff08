using DorsaNo.Uploader.Application.Model;
using Renci.SshNet;
using Renci.SshNet.Sftp;

namespace DorsaNo.Uploader.Application.Service;

public delegate void FileUploadProgressChanged(FileUploadProgress syncedFilesCount);

public delegate void FileUploadCompleted();

public delegate void ReadyChanged(ReadyState state);
