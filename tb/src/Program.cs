/*
 * Starts a child process and returns its exit code: browser calls run the bundled Node helper
 * script with all three streams piped, and other calls launch the CLI built by CliBridge.Command.
 * The CLI uses the saved active profile unless TB_SETTINGS or RELAY_URL is set. Any exception
 * prints one error line and returns 1.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TermBridge.Core;
try
{
// The browser extension uses normal native messaging; all its traffic merely flows
// through the helper process and closes with it. It never reaches the
// relay or terminal application.
var fromExtension = args.Length != 0 && args[0].StartsWith("chrome-extension://", StringComparison.Ordinal);
if (fromExtension || args.Length != 0 && args[0] == "browser")
{
    var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "runtime", "node", "node.exe"))
    {
        UseShellExecute = false,
        CreateNoWindow = true,
        RedirectStandardInput = true,
        RedirectStandardOutput = true,
        RedirectStandardError = true,
    };
    start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "browser-extension", "bridge.mjs"));
    // Extension calls replace all arguments with native-host, while a browser call forwards
    // everything after the word browser.
    foreach (var arg in fromExtension ? new[] { "native-host" } : args.Skip(1))
        start.ArgumentList.Add(arg);
    start.Environment["TB_BROWSER_NATIVE_EXE"] = Path.Combine(AppContext.BaseDirectory, "tb.exe");
    using var browser = Process.Start(start) ?? throw new InvalidOperationException();
    using var ended = new CancellationTokenSource();
    var output = browser.StandardOutput.BaseStream.CopyToAsync(Console.OpenStandardOutput());
    var errors = browser.StandardError.BaseStream.CopyToAsync(Console.OpenStandardError());
    // Only the extension streams stdin, closing it at end of input; otherwise it is closed so the
    // helper sees end of input at once.
    if (fromExtension)
        _ = Console.OpenStandardInput().CopyToAsync(browser.StandardInput.BaseStream, ended.Token).ContinueWith(_ => browser.StandardInput.Close());
    else
        browser.StandardInput.Close();
    await browser.WaitForExitAsync();
    // Stops the stdin copy, which is never awaited, and then waits for both output copies to
    // drain.
    ended.Cancel();
    await Task.WhenAll(output, errors);
    return browser.ExitCode;
}
Console.InputEncoding = Encoding.UTF8;
Console.OutputEncoding = new UTF8Encoding(false);
var explicitEndpoint = Environment.GetEnvironmentVariable("TB_SETTINGS") is { Length: > 0 }
    || Environment.GetEnvironmentVariable("RELAY_URL") is { Length: > 0 };
var profile = explicitEndpoint ? null : ConnectionStore.Load().Active;
using var child = Process.Start(CliBridge.Command(profile, args, false));
if (child is null) return 1;
// Ctrl+C does not end the launcher, so it still waits and returns the CLI's exit code.
Console.CancelKeyPress += (_, e) => e.Cancel = true;
await child.WaitForExitAsync();
return child.ExitCode;
}
catch { await Console.Error.WriteLineAsync("TermBridge: 无法读取连接或启动 CLI，请打开 App 检查设置。"); return 1; }
