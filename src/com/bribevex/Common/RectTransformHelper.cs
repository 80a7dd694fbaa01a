using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// RectTransform helpers.
    /// </summary>
    public static class RectTransformHelper
    {
        // Sizes a progress mask to current/max of the full width (clamped to 0..full if asked).
        public static void SetProgress(RectTransform mask, int current, int max, float fullWidth, bool clamp)
        {
            float ratio = max <= 0 ? 0 : (float)current / max;
            if (clamp)
            {
                ratio = Mathf.Clamp01(ratio);
            }
            mask.sizeDelta = new Vector2(fullWidth * ratio, mask.sizeDelta.y);
        }

        // Stacks the active children from the top down, each under the previous one, and makes the
        // content as tall as the stack.
        public static void SortChildrenPositionVertically(RectTransform content)
        {
            float y = 0;
            for (int i = 0; i < content.childCount; i++)
            {
                RectTransform child = content.GetChild(i) as RectTransform;
                if (child == null || !child.gameObject.activeSelf)
                {
                    continue;
                }
                child.anchoredPosition = new Vector2(child.anchoredPosition.x, -y);
                y += child.sizeDelta.y;
            }
            content.sizeDelta = new Vector2(content.sizeDelta.x, y);
        }
    }
}
