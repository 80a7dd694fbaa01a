using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.mediation.impl;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Base of every screen view. Its [AutoUIInject] fields are filled when it wakes; it joins its
    /// context only on Start, so the first injection and [PostConstruct] come after the open
    /// command's Show has set the show parameters.
    /// </summary>
    public class UIViewBase : View
    {
        protected override void Awake()
        {
            AutoUIInjector.Inject(this, transform, this as IAutoInjectUI);
        }
    }
}
