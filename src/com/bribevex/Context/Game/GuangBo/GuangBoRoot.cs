namespace com.bribevex.Context.Game.GuangBo
{
    /// <summary>
    /// The marquee (GuangBo) context's root object.
    /// </summary>
    public class GuangBoRoot : ContextRoot<GuangBoRoot, GuangBoContext>
    {
        private void Awake()
        {
            Context = new GuangBoContext(this);
        }
    }
}
