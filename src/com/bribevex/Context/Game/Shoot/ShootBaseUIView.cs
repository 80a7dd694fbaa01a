using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Shoot
{
    /// <summary>
    /// Base of the number board's views; no context binds the board, so the model is the singleton.
    /// </summary>
    public abstract class ShootBaseUIView : UIView
    {
        public ShootModel Model
        {
            get { return Singleton<ShootModel>.Instance; }
        }
    }
}
