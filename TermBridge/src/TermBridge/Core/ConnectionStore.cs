using System.Text.Json;

namespace TermBridge.Core;

/// <summary>A saved connection: its name and the relay URL handed to the CLI.</summary>
public sealed record ConnectionProfile(string Name, string RelayUrl);

/// <summary>The saved connections in TermBridge/connections.json under LocalApplicationData.</summary>
public sealed record ConnectionStore(ConnectionProfile? Active)
{
    private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TermBridge", "connections.json");

    /// <summary>A missing file is an empty store; a file that cannot be read or parsed throws.</summary>
    public static ConnectionStore Load() =>
        File.Exists(FilePath)
            ? JsonSerializer.Deserialize<ConnectionStore>(File.ReadAllText(FilePath)) ?? throw new InvalidDataException(FilePath)
            : new ConnectionStore((ConnectionProfile?)null);

    public void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(this));
    }
}
