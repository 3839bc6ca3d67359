/*
 * Starts the app by creating and activating the main window, and keeps a single startup-error.log
 * under local application data. A successful launch deletes that file. An exception during launch,
 * or one reaching the unhandled-exception event, is written to it. A failed launch also shows a
 * native message box and then exits.
 */
using Microsoft.UI.Xaml;

namespace TermBridge.App;

public partial class App : Application
{
    private Window? window;

    public App()
    {
        // Subscribed before InitializeComponent, so the handler is already in place while the
        // app's XAML loads.
        UnhandledException += (_, e) => Record(e.Exception);
        InitializeComponent();
    }

    protected override void OnLaunched(LaunchActivatedEventArgs args)
    {
        // The log is deleted only after the window is activated, so a file left behind means the
        // last launch failed or later hit an unhandled exception.
        try { window = new MainWindow(); window.Activate(); var log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TermBridge", "startup-error.log"); if (File.Exists(log)) File.Delete(log); }
        catch (Exception e) { Record(e); MessageBox(0, "TermBridge 启动失败，请重新安装或查看本机启动诊断。", "TermBridge", 0x10); Exit(); }
    }
    /// <summary>
    /// Overwrites instead of appending, so the file holds only the latest exception. Any failure to
    /// write it is swallowed, so recording itself never throws.
    /// </summary>
    private static void Record(Exception e)
    {
        try { var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TermBridge"); Directory.CreateDirectory(dir); File.WriteAllText(Path.Combine(dir, "startup-error.log"), e.ToString()); }
        catch { }
    }
    [global::System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "MessageBoxW", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode)]
    private static extern int MessageBox(nint hwnd, string text, string title, uint type);
}
