using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// Small null-safe helpers on objects, also usable as extension methods.
    /// </summary>
    public static class GameObjectHelper
    {
        // Changes the active state only when it differs, so no enable/disable runs for nothing.
        public static void SetActiveSilent(this GameObject go, bool active)
        {
            if (go != null && go.activeSelf != active)
            {
                go.SetActive(active);
            }
        }

        // The component of that type on the object, added when missing.
        public static T TouchComponent<T>(this GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        // Re-parents keeping the local position, rotation and scale.
        public static void SetParentSilent(this Transform transform, Transform parent)
        {
            transform.SetParent(parent, false);
        }

        public static void Destroy(this GameObject go)
        {
            if (go != null)
            {
                Object.Destroy(go);
            }
        }

        public static void DestroyImmediate(this GameObject go)
        {
            if (go != null)
            {
                Object.DestroyImmediate(go);
            }
        }

        // A copy of the object under the parent, keeping its local position, rotation and scale.
        public static GameObject Instantiate(this GameObject go, Transform parent)
        {
            return go == null ? null : Object.Instantiate(go, parent, false);
        }

        // Greys the image out (tinted grey) or gives it back its plain colour.
        public static void MakeGrey(this Image image, bool grey)
        {
            if (image != null)
            {
                image.color = grey ? Color.gray : Color.white;
            }
        }
    }
}
