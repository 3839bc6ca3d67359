/*
 * Runs the built tb as a child process with chosen input bytes, arguments and environment, then
 * checks its exit code, standard output and standard error. Each test gets a fresh temporary
 * folder, set up by the constructor and removed by Dispose. Both the test's store writes and the
 * tb it starts resolve connections.json inside that folder.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text;
using TermBridge.Core;

// Each test points LocalApplicationData at its own folder through the process environment.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TermBridge.Tests;

/// <summary>Runs the built tb, with the stand-ins from stubs/, as a user does.</summary>
public sealed class LauncherTests : IDisposable
{
    private const string ErrorLine = "TermBridge: 无法读取连接或启动 CLI，请打开 App 检查设置。";
    /// <summary>
    /// The folder of the built tb, read from the test assembly's TbOutput metadata; Single throws
    /// if that entry is missing or repeated.
    /// </summary>
    private static readonly string Output = Path.GetFullPath(typeof(LauncherTests).Assembly
        .GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "TbOutput").Value!);
    private readonly string home = Directory.CreateTempSubdirectory("tb-home-").FullName;

    public LauncherTests()
    {
        // On Unix, .NET takes LocalApplicationData from XDG_DATA_HOME, and tb inherits this
        // environment, so both sides use this test's folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
        // Cleared so that tb sees an explicit endpoint only when a test passes one through
        // variable.
        Environment.SetEnvironmentVariable("RELAY_URL", null);
        Environment.SetEnvironmentVariable("TB_SETTINGS", null);
    }

    public void Dispose() => Directory.Delete(home, true);

    /// <summary>
    /// Standard output comes back both as UTF-8 text and as raw bytes, the bytes being for
    /// length-prefixed messages.
    /// </summary>
    private static (int Code, string Out, byte[] Bytes, string Error) Run(byte[] input, bool endInput, string[] args, string? tbFolder = null, string? variable = null)
    {
        var start = new ProcessStartInfo(Path.Combine(tbFolder ?? Output, "tb"), args)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        if (variable is not null)
            start.Environment[variable] = "ws://explicit.test";
        using var tb = Process.Start(start)!;
        // Written to the base stream so the bytes arrive exactly, with no text encoding in
        // between.
        tb.StandardInput.BaseStream.Write(input);
        tb.StandardInput.BaseStream.Flush();
        if (endInput)
            tb.StandardInput.Close();
        var output = new MemoryStream();
        // Both pipes are drained at once, so a child that fills one pipe cannot block while the
        // other is being read.
        var copy = tb.StandardOutput.BaseStream.CopyToAsync(output);
        var error = tb.StandardError.ReadToEndAsync();
        if (!tb.WaitForExit(30_000))
        {
            // Kills the whole tree, including any child process tb started.
            tb.Kill(true);
            Assert.Fail("tb did not end");
        }
        // WaitForExit with a timeout does not wait for the asynchronous reads, so the copy must
        // finish before the buffer is read.
        copy.Wait();
        return (tb.ExitCode, Encoding.UTF8.GetString(output.ToArray()), output.ToArray(), error.Result);
    }

    /// <summary>
    /// For example, Lines("hello", "exit 4") gives the UTF-8 bytes of "hello\nexit 4\n".
    /// </summary>
    private static byte[] Lines(params string[] lines) => Encoding.UTF8.GetBytes(string.Concat(lines.Select(line => line + "\n")));

    private void SaveStoreText(string text)
    {
        Directory.CreateDirectory(Path.Combine(home, "TermBridge"));
        File.WriteAllText(Path.Combine(home, "TermBridge", "connections.json"), text);
    }

    [Fact]
    public void BrowserRunsHelperWithItsArgumentsAndClosedInput()
    {
        // tb's own input stays open: the helper ends only because tb closed the helper's input.
        var (code, output, _, _) = Run(Lines("not for the helper"), false, ["browser", "a b", "--exit=3"]);
        Assert.Equal(3, code);
        Assert.Equal($"args: [\"a b\",\"--exit=3\"]\nTB_BROWSER_NATIVE_EXE: {Path.Combine(Output, "tb.exe")}\nstdin: 0 bytes\n", output);
    }

    [Fact]
    public void ExtensionStreamsNativeMessagesUntilEndOfInput()
    {
        // A 4-byte length in host byte order, then the UTF-8 JSON; the length counts bytes, so
        // {"n":"二"} is 12, not 10.
        static byte[] Frame(string json) => [.. BitConverter.GetBytes(Encoding.UTF8.GetByteCount(json)), .. Encoding.UTF8.GetBytes(json)];
        var (code, _, output, _) = Run([.. Frame("{\"n\":1}"), .. Frame("{\"n\":\"二\"}")], true, ["chrome-extension://abc/"]);
        Assert.Equal(0, code);
        var answers = new List<string>();
        // The first answer, {"received":{"n":1}}, is 20 bytes long, so the next frame starts at
        // byte 24.
        for (var at = 0; at < output.Length; at += 4 + BitConverter.ToInt32(output, at))
            answers.Add(Encoding.UTF8.GetString(output, at + 4, BitConverter.ToInt32(output, at)));
        Assert.Equal(["{\"received\":{\"n\":1}}", "{\"received\":{\"n\":\"二\"}}"], answers);
    }

    [Fact]
    public void CliGetsTheSavedRelayUrlAndItsExitCodeComesBack()
    {
        // Saved as the App's settings area saves it.
        new ConnectionStore(new ConnectionProfile("home", "ws://saved.test")).Save();
        var (code, output, _, _) = Run(Lines("hello", "exit 4"), true, ["chat", "--x"]);
        Assert.Equal(4, code);
        Assert.Equal("cli: RELAY_URL=ws://saved.test\nargs: [\"chat\",\"--x\"]\nanswer: hello\n", output);
    }

    [Fact]
    public void MissingStoreLeavesTheEnvironmentAsItIs()
    {
        // The fresh folder has no connections.json, so tb starts the CLI without setting
        // RELAY_URL.
        var (code, output, _, _) = Run([], true, ["chat"]);
        Assert.Equal(0, code);
        Assert.StartsWith("cli: no endpoint\n", output);
    }

    [Theory]
    [InlineData("RELAY_URL")]
    [InlineData("TB_SETTINGS")]
    public void ExplicitEndpointSkipsTheStore(string variable)
    {
        // A corrupt store would end in the error line if it were read.
        SaveStoreText("{ not json");
        var (code, output, _, _) = Run([], true, ["chat"], variable: variable);
        Assert.Equal(0, code);
        Assert.StartsWith($"cli: {variable}=ws://explicit.test\n", output);
    }

    [Fact]
    public void CorruptStorePrintsTheErrorLine()
    {
        SaveStoreText("{ not json");
        var (code, output, _, error) = Run([], true, ["chat"]);
        Assert.Equal((1, "", ErrorLine + "\n"), (code, output, error));
    }

    [Fact]
    public void CliThatCannotStartPrintsTheErrorLine()
    {
        var copy = Path.Combine(home, "tb");
        // Copies the build output except node.exe into the test folder, keeping relative paths, so
        // this tb cannot start its CLI.
        foreach (var file in Directory.GetFiles(Output, "*", SearchOption.AllDirectories).Where(file => !file.EndsWith("node.exe")))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(copy, Path.GetRelativePath(Output, file)))!);
            File.Copy(file, Path.Combine(copy, Path.GetRelativePath(Output, file)));
        }
        var (code, output, _, error) = Run([], true, ["chat"], copy);
        Assert.Equal((1, "", ErrorLine + "\n"), (code, output, error));
    }
}
