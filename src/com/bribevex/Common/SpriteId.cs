/*
 * Names the sprites that RSpriteLoader.SetSprite loads by enum name, so each member's spelling
 * must match its file under Resources/UI/Sprite.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// Sprites set by id; the name is the sprite's file under Resources/UI/Sprite.
    /// </summary>
    public enum SpriteId
    {
        /// <summary>
        /// Values run from 0 in declaration order; inserting a member renumbers those after it.
        /// </summary>
        Buttun_01,
        Buttun_02,
        AntiAddiction_Button_Normal_GuanBi,
        Image_GuanKa_SheZhi1,
        Image_GuanKa_SheZhi2,
        Image_GuanKa_Yinyue1,
        Image_GuanKa_Yinyue2,
        Image_GuanKa_Yinxiao1,
        Image_GuanKa_Yinxiao2,
        Image_GuanKa_Zhendong1,
        Image_GuanKa_Zhendong2,
        Image_QianBao_AnNiu01,
        Image_QianBao_AnNiu02,
        Image_QianBao_AnNiu03,
        Image_QianDao_XinXiKuang1,
        Image_QianDao_XinXiKuang2,
        Image_RenWu_ShiPing,
        Image_RenWu_DaGong,
        Image_RenWu_TongGuan,
        Image_RenWu_FuLi,
    }
}
