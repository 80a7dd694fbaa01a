using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// Puts a sprite from Resources on an image.
    /// </summary>
    public static class RSpriteLoader
    {
        public const string SpriteFolder = "UI/Sprite/";

        public static void SetSprite(this Image image, SpriteId spriteId)
        {
            SetSprite(image, spriteId.ToString(), false);
        }

        // spriteName is a file under Resources/UI/Sprite; nativeSize resizes the image to it.
        public static void SetSprite(Image image, string spriteName, bool nativeSize)
        {
            if (image == null)
            {
                return;
            }
            image.sprite = Resources.Load<Sprite>(SpriteFolder + spriteName);
            if (nativeSize)
            {
                image.SetNativeSize();
            }
        }
    }
}
