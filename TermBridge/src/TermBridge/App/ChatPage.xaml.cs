/*
 * Runs CLI sessions as child processes and lets the user pick one to watch and type into. Start
 * builds the command from the active connection and the space-split argument box, reads stdout and
 * stderr line by line into a per-session buffer, and adds a list item. Append, Ended and Show run
 * on the UI thread through the DispatcherQueue and keep the output box, header and input state in
 * step with the selection. The runs dictionary and the sessions collection share ids, and Show
 * looks up each selected id in runs.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Text;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using TermBridge.Core;
using Windows.System;

namespace TermBridge.App;

public sealed record SessionItem(
    string Id,
    string Name,
    string Detail,
    string Status)
{
    /// <summary>
    /// The ListView has no item template, so this makes it show the name.
    /// </summary>
    public override string ToString() => Name;
}
/// <summary>
/// Chat says whether input may be sent; Reason is the text shown under the output and is empty when
/// Chat is true.
/// </summary>
public sealed record ChatAvailability(bool Chat, string Reason);

/// <summary>
/// CLI sessions started from the App, built in code: the session list, the divider, and the chat
/// pane with the selected session's output and an input line for its standard input.
/// </summary>
public sealed class ChatPage : UserControl
{
    /// <summary>
    /// Status of a live session. Availability compares against this exact text, so Ended must
    /// replace it for input to be disabled.
    /// </summary>
    private const string Running = "运行中";
    private readonly ObservableCollection<SessionItem> sessions = [];
    /// <summary>
    /// Keyed by SessionItem.Id. Entries are never removed, so Count + 1 gives the next id and ended
    /// sessions keep their output.
    /// </summary>
    private readonly Dictionary<string, (Process Process, StringBuilder Output)> runs = [];
    private readonly TextBox arguments = new() { PlaceholderText = "CLI 参数", Width = 360 };
    private readonly ListView list = new();
    private readonly TextBlock header = new() { Margin = new Thickness(8) };
    private readonly TextBox output = new() { IsReadOnly = true, AcceptsReturn = true, TextWrapping = TextWrapping.Wrap, FontFamily = new FontFamily("Consolas") };
    private readonly TextBlock reason = new() { Margin = new Thickness(8) };
    private readonly TextBox input = new() { PlaceholderText = "输入后按 Enter 发送" };

    public ChatPage()
    {
        var start = new Button { Content = "开始" };
        start.Click += (_, _) => Start();
        var stop = new Button { Content = "停止" };
        stop.Click += (_, _) => Stop();
        list.ItemsSource = sessions;
        list.SelectionChanged += (_, _) => Show();
        input.KeyDown += (_, e) => { if (e.Key == VirtualKey.Enter) Send(); };

        // Dragging the divider sets the width of the list's column.
        var listColumn = new ColumnDefinition { Width = new GridLength(240) };
        var divider = new PaneDivider { Width = 6, Content = new Border { Background = new SolidColorBrush(Colors.LightGray) } };
        var panes = new Grid { ColumnDefinitions = { listColumn, new() { Width = GridLength.Auto }, new() { Width = new GridLength(1, GridUnitType.Star) } } };
        var dragging = false;
        divider.PointerPressed += (_, e) => dragging = divider.CapturePointer(e.Pointer);
        // X is measured from the left edge of the panes grid and clamped at 0; a pointer at 300
        // makes the list column 300 wide.
        divider.PointerMoved += (_, e) => { if (dragging) listColumn.Width = new GridLength(Math.Max(0, e.GetCurrentPoint(panes).Position.X)); };
        divider.PointerReleased += (_, e) => { dragging = false; divider.ReleasePointerCapture(e.Pointer); };

        var chat = new Grid { RowDefinitions = { new() { Height = GridLength.Auto }, new() { Height = new GridLength(1, GridUnitType.Star) }, new() { Height = GridLength.Auto }, new() { Height = GridLength.Auto } } };
        chat.Children.Add(header);
        chat.Children.Add(At(output, 1));
        chat.Children.Add(At(reason, 2));
        chat.Children.Add(At(input, 3));
        panes.Children.Add(list);
        panes.Children.Add(At(divider, 0, 1));
        panes.Children.Add(At(chat, 0, 2));
        Content = new Grid
        {
            RowDefinitions = { new() { Height = GridLength.Auto }, new() { Height = new GridLength(1, GridUnitType.Star) } },
            Children = { new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8, Padding = new Thickness(8), Children = { arguments, start, stop } }, At(panes, 1) },
        };
        // Runs once with nothing selected, showing the prompt to start a session and disabling
        // input.
        Show();
    }

    /// <summary>
    /// Sets the grid row and column attached properties and returns the element, so it can be added
    /// inline.
    /// </summary>
    private static FrameworkElement At(FrameworkElement element, int row, int column = 0)
    {
        Grid.SetRow(element, row);
        Grid.SetColumn(element, column);
        return element;
    }

    /// <summary>Stops every running session; the Stop button and the stop hotkey call it.</summary>
    public void Stop()
    {
        // Kill(true) ends each process together with its whole process tree.
        foreach (var (process, _) in runs.Values)
            process.Kill(true);
    }

    private void Start()
    {
        // Splits on single spaces and drops empty entries, so "a  b" gives two arguments; quotes
        // get no special treatment.
        var args = arguments.Text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Process process;
        try { process = Process.Start(CliBridge.Command(ConnectionStore.Load().Active, args, true))!; }
        catch (Exception e) { reason.Text = "无法启动 CLI：" + e.Message; return; }
        // With two earlier runs the id is "3" and the name is "#3 " plus the raw text. Detail
        // holds the rejoined arguments, so repeated spaces are collapsed.
        var item = new SessionItem((runs.Count + 1).ToString(), $"#{runs.Count + 1} {arguments.Text}", string.Join(' ', args), Running);
        runs[item.Id] = (process, new StringBuilder());
        // Output and the exit arrive on other threads and reach the page through its DispatcherQueue.
        DataReceivedEventHandler received = (_, e) => { if (e.Data is { } line) DispatcherQueue.TryEnqueue(() => Append(item.Id, line)); };
        // One handler serves both streams, so stderr lines are interleaved into the same buffer as
        // stdout.
        process.OutputDataReceived += received;
        process.ErrorDataReceived += received;
        process.EnableRaisingEvents = true;
        // Waiting without a timeout lets the asynchronous reads drain, so the last output lines
        // are appended before Ended changes the status.
        process.Exited += (_, _) => { process.WaitForExit(); DispatcherQueue.TryEnqueue(() => Ended(item.Id, process.ExitCode)); };
        // Reading starts only after the handlers and Exited are attached, so no line is raised
        // before a handler exists.
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        sessions.Add(item);
        // Selecting the new item raises SelectionChanged, which calls Show.
        list.SelectedItem = item;
    }

    private void Append(string id, string line)
    {
        runs[id].Output.AppendLine(line);
        // Only the selected session's text is refreshed; other sessions collect output in their
        // buffers until selected.
        if ((list.SelectedItem as SessionItem)?.Id == id)
            output.Text = runs[id].Output.ToString();
    }

    private void Ended(string id, int exitCode)
    {
        // Assigning a new record replaces the list item, which may drop the selection. The index
        // is read first so a selected session is selected again.
        var index = sessions.IndexOf(sessions.First(item => item.Id == id));
        var selected = list.SelectedIndex == index;
        sessions[index] = sessions[index] with { Status = $"已结束（退出码 {exitCode}）" };
        if (selected)
            list.SelectedIndex = index;
        Show();
    }

    private static ChatAvailability Availability(SessionItem? item) =>
        item is null ? new(false, "请开始或选择一个会话。")
        : item.Status != Running ? new(false, "会话已结束，无法再发送。")
        : new(true, "");

    private void Show()
    {
        var item = list.SelectedItem as SessionItem;
        var availability = Availability(item);
        input.IsEnabled = availability.Chat;
        reason.Text = availability.Reason;
        header.Text = item is null ? "" : $"{item.Detail} · {item.Status}";
        // Start adds to runs before it adds to sessions, so every selectable id has a buffer here.
        output.Text = item is null ? "" : runs[item.Id].Output.ToString();
    }

    private void Send()
    {
        // Availability is checked again, since Enter can arrive after the session has ended or
        // with nothing selected.
        if (list.SelectedItem is not SessionItem item || !Availability(item).Chat)
            return;
        runs[item.Id].Process.StandardInput.WriteLine(input.Text);
        input.Text = "";
    }
}
