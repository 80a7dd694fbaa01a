using strange.extensions.context.api;
using strange.extensions.context.impl;

namespace com.bribevex.Context
{
    /// <summary>
    /// Context view of one game context: the subclass (TRoot) builds its TContext in Awake, so
    /// the bindings exist before any view on the scene starts.
    /// </summary>
    public class ContextRoot<TRoot, TContext> : ContextView
        where TRoot : ContextRoot<TRoot, TContext>
        where TContext : IContext
    {
        public TContext Context
        {
            get { return (TContext) context; }
            set { context = value; }
        }
    }
}
