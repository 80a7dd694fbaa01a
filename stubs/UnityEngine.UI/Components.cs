// Stand-in for Unity's engine components (renderers, mesh filter, physics bodies and colliders, audio source,
// canvas, canvas group) and RectTransformUtility: they hold their values; no rendering, physics or audio.
// Collisions are delivered by the host.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        object own; // the array of this renderer's own copies: as in Unity, shared materials are copied on first use

        public bool enabled { get; set; } = true;
        public Material[] materials
        {
            get
            {
                if (own != mats) own = mats = System.Array.ConvertAll(mats, m => m == null ? null : new Material(m));
                return mats;
            }
            set { own = mats = value ?? new Material[0]; }
        }
        // A renderer on a placeholder object stands for the prefab's one and so has a (blank) material.
        public Material material
        {
            get
            {
                if (mats.Length == 0 && gameObject.placeholder) own = mats = new[] { new Material((Shader)null) { name = name } };
                return mats.Length > 0 ? materials[0] : null;
            }
            set { if (mats.Length == 0) own = mats = new Material[1]; materials[0] = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float startWidth { get; set; } = 1f;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;

        public void WakeUp() { }
        public void Sleep() { }
        public void AddForce(float x, float y, float z) { }
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class SphereCollider : Collider { }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }

    // What OnCollisionEnter receives: the other object's collider (made by the engine loop when the host reports a contact).
    public class Collision
    {
        internal Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        // Nothing is heard: a started clip counts as playing until stopped or paused.
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip clip) { }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class Canvas : Behaviour
    {
        public string sortingLayerName { get; set; } = "Default";
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; } = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public static class RectTransformUtility
    {
        // Screen point to the rect's local space: through the camera onto the rect's plane (overlay canvas: no camera).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = screenPoint;
            if (cam != null)
                world = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z));
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }
    }
}
