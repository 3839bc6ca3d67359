using System.Diagnostics;
using System.Text;

namespace TermBridge.Core;

public static class CliBridge
{
    /// <summary>
    /// Starts the bundled CLI (runtime/node/node.exe cli/index.mjs ARGS beside the program) with the
    /// profile's relay URL as RELAY_URL; a null profile leaves the environment as it is. With redirect
    /// the standard streams are piped as UTF-8 and no window is made; without it the CLI shares the
    /// caller's console.
    /// </summary>
    public static ProcessStartInfo Command(ConnectionProfile? profile, IEnumerable<string> args, bool redirect)
    {
        var start = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "runtime", "node", "node.exe"))
        {
            UseShellExecute = false,
            CreateNoWindow = redirect,
            RedirectStandardInput = redirect,
            RedirectStandardOutput = redirect,
            RedirectStandardError = redirect,
            StandardInputEncoding = redirect ? new UTF8Encoding(false) : null,
            StandardOutputEncoding = redirect ? Encoding.UTF8 : null,
            StandardErrorEncoding = redirect ? Encoding.UTF8 : null,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "cli", "index.mjs"));
        foreach (var arg in args)
            start.ArgumentList.Add(arg);
        if (profile is not null)
            start.Environment["RELAY_URL"] = profile.RelayUrl;
        return start;
    }
}
