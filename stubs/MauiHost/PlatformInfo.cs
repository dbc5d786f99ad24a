using System.Reflection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;

namespace ValreFen.MauiHost;

/// <summary>
/// App and device information, which each MAUI platform provides to Essentials (AppInfo,
/// DeviceInfo); the plain net10.0 build of Essentials throws for them. The app reads the version
/// (navigation menu, what's new, feedback) and the platform (feedback).
/// </summary>
internal static class PlatformInfo
{
    public static void Install(Assembly app)
    {
        // The platforms set these through the same internal SetCurrent.
        SetCurrent(typeof(AppInfo), new HostAppInfo(app.GetName()));
        SetCurrent(typeof(DeviceInfo), new HostDeviceInfo());
    }

    private static void SetCurrent(Type essentials, object implementation) =>
        essentials.GetMethod("SetCurrent", BindingFlags.Static | BindingFlags.NonPublic)!.Invoke(null, [implementation]);

    private sealed class HostAppInfo(AssemblyName app) : IAppInfo
    {
        public string PackageName => app.Name!;
        public string Name => app.Name!;
        public string VersionString => Version.ToString();
        public Version Version => app.Version!;
        public string BuildString => Version.ToString();
        public void ShowSettingsUI() => throw new NotSupportedException("This host has no settings UI.");
        public AppTheme RequestedTheme => AppTheme.Unspecified;
        public AppPackagingModel PackagingModel => AppPackagingModel.Unpackaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    }

    private sealed class HostDeviceInfo : IDeviceInfo
    {
        public string Model => "";
        public string Manufacturer => "";
        public string Name => Environment.MachineName;
        public string VersionString => Version.ToString();
        public Version Version => Environment.OSVersion.Version;
        public DevicePlatform Platform => DevicePlatform.Create(OperatingSystem.IsLinux() ? "Linux" : Environment.OSVersion.Platform.ToString());
        public Microsoft.Maui.Devices.DeviceIdiom Idiom => Microsoft.Maui.Devices.DeviceIdiom.Desktop;
        public DeviceType DeviceType => DeviceType.Physical;
    }
}
