using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using TermBridge.Core;

namespace TermBridge.App;

/// <summary>
/// The main window, built in code: the active connection's settings above the chat page, and the
/// stop hotkey, which lives as long as the window.
/// </summary>
public sealed class MainWindow : Window
{
    private readonly TextBox name = new() { Header = "连接名称", Width = 200 };
    private readonly TextBox relayUrl = new() { Header = "Relay URL", Width = 360 };
    private readonly TextBlock status = new() { VerticalAlignment = VerticalAlignment.Bottom };

    public MainWindow()
    {
        Title = "TermBridge";
        // An unreadable store is shown here, so that saving replaces it.
        try { (name.Text, relayUrl.Text) = ConnectionStore.Load().Active is { } active ? (active.Name, active.RelayUrl) : ("", ""); }
        catch (Exception e) { status.Text = "无法读取已保存的连接：" + e.Message; }
        var save = new Button { Content = "保存", VerticalAlignment = VerticalAlignment.Bottom };
        save.Click += (_, _) => { new ConnectionStore(new ConnectionProfile(name.Text, relayUrl.Text)).Save(); status.Text = "已保存"; };
        var chat = new ChatPage();
        Grid.SetRow(chat, 1);
        Content = new Grid
        {
            RowDefinitions = { new() { Height = GridLength.Auto }, new() { Height = new GridLength(1, GridUnitType.Star) } },
            Children =
            {
                new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8, Padding = new Thickness(8), Children = { name, relayUrl, save, status } },
                chat,
            },
        };
        var hotkey = new Hotkey(WinRT.Interop.WindowNative.GetWindowHandle(this), chat.Stop);
        Closed += (_, _) => hotkey.Dispose();
    }
}
