namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS;

/// <summary>The Windows App Runtime export that App.g.cs's AutoInitialize calls.</summary>
internal static class NativeMethods
{
    [global::System.Runtime.InteropServices.DllImport("Microsoft.WindowsAppRuntime.dll", ExactSpelling = true)]
    internal static extern int WindowsAppRuntime_EnsureIsLoaded();
}
