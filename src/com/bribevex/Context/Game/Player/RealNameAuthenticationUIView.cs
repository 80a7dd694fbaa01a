using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Player
{
    // Real-name form: the name and id number decide whether the play-time limit applies.
    public class RealNameAuthenticationUIView : PlayerBaseUIView
    {
        [AutoUIInject("Panel/Name")]
        public InputField RealName;
        [AutoUIInject("Panel/IdNumber")]
        public InputField IdNumber;
        [AutoUIInject("Panel/Sure")]
        public EventTriggerListener Sure;
    }
}
