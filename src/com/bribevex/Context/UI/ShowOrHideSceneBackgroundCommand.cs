using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Shows the scene background image under every screen (with the sprite when one is given),
    /// or hides it.
    /// </summary>
    public class ShowOrHideSceneBackgroundCommand : CommandBase
    {
        [Inject]
        public bool IsShow { get; set; }
        [Inject]
        public SpriteId SpriteId { get; set; }

        public override void Execute()
        {
            GameObject background = UIModel.GetLayerObject(SortingLayerType.Background, "SceneBackground");
            background.SetActive(IsShow);
            if (IsShow && TypeUtils.IsEnumDefined(SpriteId))
            {
                Image image = background.GetComponent<Image>();
                if (null == image)
                {
                    image = background.AddComponent<Image>();
                }
                RSpriteLoader.SetSprite(image, SpriteId);
            }
        }
    }
}
