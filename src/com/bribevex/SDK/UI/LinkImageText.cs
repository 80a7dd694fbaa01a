using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Text that may hold inline images and links in its markup; here only the text is kept.
    /// </summary>
    public class LinkImageText : Text
    {
    }
}
