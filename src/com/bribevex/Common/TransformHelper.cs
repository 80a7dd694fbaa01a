using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Transform helpers.
    /// </summary>
    public static class TransformHelper
    {
        // A copy of a transform's local placement, to put another object at the same spot.
        public class TransformData
        {
            public Vector3 LocalPosition;
            public Quaternion LocalRotation = Quaternion.identity;
            public Vector3 LocalScale = Vector3.one;

            public TransformData(Transform source)
            {
                if (source != null)
                {
                    LocalPosition = source.localPosition;
                    LocalRotation = source.localRotation;
                    LocalScale = source.localScale;
                }
            }

            public void ApplyTo(Transform target)
            {
                target.localPosition = LocalPosition;
                target.localRotation = LocalRotation;
                target.localScale = LocalScale;
            }
        }
    }
}
