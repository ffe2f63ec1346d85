namespace   Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS;

using System;
using System.Runtime.CompilerServices;
using static NativeMethods;

internal class AutoInitialize
{
    // This class is in an assembly that will be loaded before using WinRT types because
    // it's in a ModuleInitializer. Code in the class constructor of the class will be
    // executed before using an other WinRT type.

    [ModuleInitializer]
    // ReSharper disable once MemberHidesStaticFromOuterClass
    internal static void AccessWindowsAppSDK()
    {
        // Set before the load call so the runtime can find its files in the app's own folder.
        System.Environment.SetEnvironmentVariable("MICROSOFT_WINDOWSAPPRUNTIME_BASE_DIRECTORY", AppContext.BaseDirectory );
        // ReSharper disable once InvokeAsExtensionMethod
        WindowsAppRuntime_EnsureIsLoaded();
    }
}

internal static class NativeMethods
{
    /// <summary>
    /// ExactSpelling makes the lookup use this exact export name, with no A or W suffix.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("Microsoft.WindowsAppRuntime.dll", ExactSpelling = true)]
    internal static extern int WindowsAppRuntime_EnsureIsLoaded();
}
