using System.Collections.Generic;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// Names of the marquee (GuangBo) module.
    /// </summary>
    public static class GuangBoDefine
    {
        // All plays the default notices; a screen listed under another channel has no marquee
        // while it is on top.
        public enum GuangBoChannelType
        {
            All,
            None,
        }

        public static readonly IDictionary<GuangBoChannelType, ICollection<UIDefine.Name>> sGuangBoUIDic = new Dictionary<GuangBoChannelType, ICollection<UIDefine.Name>>
        {
            { GuangBoChannelType.None, new List<UIDefine.Name> { UIDefine.Name.SceneLoading, UIDefine.Name.Login } },
        };
    }
}
