namespace TermBridge.App;

public sealed record SessionItem(
    string Id,
    string Name,
    string Detail,
    string Status)
{
    /// <summary>
    /// Returns Name so lists without an item template show the session name.
    /// </summary>
    public override string ToString() => Name;
}
public sealed record ChatAvailability(bool Chat, string Reason);
