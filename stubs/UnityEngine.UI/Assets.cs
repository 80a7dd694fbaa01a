// Stand-in for Unity's asset classes (Texture, Texture2D, RenderTexture, Sprite, Mesh, Shader, Material,
// AudioClip): plain value holders, nothing is loaded to a GPU or drawn.
namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        // A sprite over a region of a texture.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public class Mesh : Object { }

    public class Shader : Object { }

    public class Material : Object
    {
        Material() { } // a blank placeholder asset
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            color = source.color;
            name = source.name;
        }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        // Other shader properties are not kept: nothing reads them back.
        public void SetColor(string name, Color value) { }
        public void SetVector(string name, Vector4 value) { }
    }

    public class AudioClip : Object { }
}
