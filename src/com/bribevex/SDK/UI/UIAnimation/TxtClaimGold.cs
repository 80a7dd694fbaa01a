using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK.UI.UIAnimation
{
    /// <summary>
    /// The floating "+gold" text shown when a reward is claimed.
    /// </summary>
    public class TxtClaimGold : MonoBehaviour
    {
        public void Init(string text)
        {
            Text label = GetComponentInChildren<Text>(true);
            if (label == null)
            {
                label = GetComponent<Text>();
            }
            if (label != null)
            {
                label.text = text;
            }
        }
    }
}
