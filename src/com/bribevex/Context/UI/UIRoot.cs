using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// Component of the UI root object that holds the UI context.
    /// </summary>
    public class UIRoot : ContextRoot<UIRoot, UIContext>
    {
        /// <summary>
        /// The context is built in Awake so it exists before any screen opens; the object becomes
        /// the UIModel root the canvases are made under.
        /// </summary>
        void Awake()
        {
            Singleton<UIModel>.Instance.Root = gameObject;
            Context = new UIContext(this);
        }
    }
}
