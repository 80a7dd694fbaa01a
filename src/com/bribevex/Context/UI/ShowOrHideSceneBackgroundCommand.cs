using com.bribevex.Common;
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
                RSpriteLoader.SetSprite(background.TouchComponent<Image>(), SpriteId);
            }
        }
    }
}
