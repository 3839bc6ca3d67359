/*
 * Sets up COM wrappers, then starts the WinUI app on an STA thread.
 */
using Microsoft.UI.Xaml;

namespace TermBridge.App;

public static class Program
{
    [STAThread]
    private static void Main()
    {
        WinRT.ComWrappersSupport.InitializeComWrappers();
        Application.Start(_ => new App());
    }
}
