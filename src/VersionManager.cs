/// <summary>
/// Build flavour flags. isVersion marks a build that offers the close button back to scene 1.
/// </summary>
public class VersionManager
{
    private static VersionManager _instance;

    public static VersionManager Instance
    {
        get { return _instance ?? (_instance = new VersionManager()); }
    }

    public bool isVersion;
}
