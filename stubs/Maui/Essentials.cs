// Hands MAUI Essentials (the real package, which has no platform on net10.0) this host's app info, device,
// file picker (asked in the text window) and browser (the system opener).
using System.Diagnostics;
using System.Reflection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.Hosting;

class HostAppInfo : IAppInfo
{
    public string VersionString => Application.Current!.GetType().Assembly
        .GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ApplicationDisplayVersion").Value!;
    /// <summary>
    /// Only VersionString is answered here; MAUI answers every member.
    /// </summary>
    public string PackageName => throw new NotSupportedException();
    public string Name => throw new NotSupportedException();
    public Version Version => throw new NotSupportedException();
    public string BuildString => throw new NotSupportedException();
    public AppTheme RequestedTheme => throw new NotSupportedException();
    public AppPackagingModel PackagingModel => throw new NotSupportedException();
    public LayoutDirection RequestedLayoutDirection => throw new NotSupportedException();
    public void ShowSettingsUI() => throw new NotSupportedException();
}

// The app gives its file types for WinUI, the platform it is written for.
class HostDeviceInfo : IDeviceInfo
{
    public DevicePlatform Platform => DevicePlatform.WinUI;
    public string Model => throw new NotSupportedException();
    public string Manufacturer => throw new NotSupportedException();
    public string Name => throw new NotSupportedException();
    public string VersionString => throw new NotSupportedException();
    public Version Version => throw new NotSupportedException();
    public DeviceIdiom Idiom => throw new NotSupportedException();
    public DeviceType DeviceType => throw new NotSupportedException();
}

// Writes the title and the file types, and reads a path until it names a file of those types; an empty line cancels.
class HostFilePicker : IFilePicker
{
    public Task<FileResult?> PickAsync(PickOptions? options)
    {
        // Null options or file types throw here; MAUI's own pickers accept them and then allow any
        // file.
        var types = options!.FileTypes!.Value.ToList();
        while (true)
        {
            Console.WriteLine(options.PickerTitle + " (" + string.Join(", ", types) + "):");
            var path = Console.ReadLine()?.Trim();
            if (string.IsNullOrEmpty(path)) return Task.FromResult<FileResult?>(null);
            if (File.Exists(path) && types.Any(t => path.EndsWith(t.TrimStart('*'), StringComparison.OrdinalIgnoreCase)))
                return Task.FromResult<FileResult?>(new FileResult(Path.GetFullPath(path)));
        }
    }

    public Task<IEnumerable<FileResult>?> PickMultipleAsync(PickOptions? options) => throw new NotSupportedException();
}

class HostBrowser : IBrowser
{
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true })?.Dispose();
        return Task.FromResult(true);
    }
}
