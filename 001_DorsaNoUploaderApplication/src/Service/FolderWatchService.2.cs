using System.Collections.Concurrent;
using DorsaNo.Uploader.Application.Helper;
using DorsaNo.Uploader.Application.Model;
using Serilog;

namespace DorsaNo.Uploader.Application.Service;
