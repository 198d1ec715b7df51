/// <summary>
/// Holds the bundle version string that VersionOfBundle shows in its label.
/// </summary>
public static class Version
{
    public static readonly string bundle = "3.30";
}
