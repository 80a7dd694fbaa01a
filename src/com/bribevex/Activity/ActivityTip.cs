using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Activity
{
    /// <summary>
    /// The bubble over the activity buttons of the main screen.
    /// </summary>
    public class ActivityTip : MonoBehaviour
    {
        [SerializeField] private Text tipText;

        public void Reset(ActivityTipInfo tipInfo)
        {
            bool show = tipInfo != null && !string.IsNullOrEmpty(tipInfo.text);
            if (show)
            {
                tipText.text = tipInfo.text;
            }
            gameObject.SetActive(show);
        }
    }
}
