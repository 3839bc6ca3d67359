namespace TermBridge.App;

/// <summary>Owns the system-wide interrupt hotkey and removes it when disposed.</summary>
internal sealed class Hotkey : IDisposable
{
    private delegate nint Subclass(nint hwnd, uint msg, nuint wparam, nint lparam, nuint id, nuint data);
    private readonly nint window;
    /// <summary>
    /// Kept in a field so the delegate outlives the native subclass that calls it.
    /// </summary>
    private readonly Subclass callback;
    /// <summary>
    /// One value serves as both subclass id and hotkey id, and Dispose passes it to both removals.
    /// </summary>
    private const int Id = 0x5442;
    [global::System.Runtime.InteropServices.DllImport("comctl32.dll")] private static extern bool SetWindowSubclass(nint hwnd, Subclass callback, nuint id, nuint data);
    [global::System.Runtime.InteropServices.DllImport("comctl32.dll")] private static extern bool RemoveWindowSubclass(nint hwnd, Subclass callback, nuint id);
    [global::System.Runtime.InteropServices.DllImport("comctl32.dll")] private static extern nint DefSubclassProc(nint hwnd, uint msg, nuint wparam, nint lparam);
    [global::System.Runtime.InteropServices.DllImport("user32.dll")] private static extern bool RegisterHotKey(nint hwnd, int id, uint modifiers, uint key);
    [global::System.Runtime.InteropServices.DllImport("user32.dll")] private static extern bool UnregisterHotKey(nint hwnd, int id);

    /// <summary>
    /// hwnd must belong to the calling thread, because a window cannot be subclassed from another
    /// thread.
    /// </summary>
    public Hotkey(nint hwnd, Action stop)
    {
        window = hwnd;
        // 0x312 is WM_HOTKEY; 0x4003 adds no-repeat to Ctrl+Alt, so holding the keys fires once.
        callback = (h, m, w, l, id, data) => { if (m == 0x312 && w == Id) { stop(); return 0; } return DefSubclassProc(h, m, w, l); };
        // The stop hotkey is Ctrl+Alt+Esc.
        // Global hotkeys can occupy a combination; never silently report a stop button that is unreachable.
        // A failed registration removes the subclass again, so no window message reaches a dropped callback.
        if (!SetWindowSubclass(hwnd, callback, Id, 0) || !RegisterHotKey(hwnd, Id, 0x4003, 0x1B)) { RemoveWindowSubclass(hwnd, callback, Id); throw new InvalidOperationException("停止快捷键注册失败，请关闭占用 Ctrl+Alt+Esc 的程序后重开 App。"); }
    }

    public void Dispose()
    {
        // The hotkey goes first, so no hotkey message arrives once the handler is gone.
        UnregisterHotKey(window, Id);
        RemoveWindowSubclass(window, callback, Id);
    }
}
