// Stand-in for StrangeIoC's injection attributes ([Inject], [Inject(name)], [PostConstruct]), written
// from the game's callers. They sit in the global namespace, which the callers need.
using System;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class InjectAttribute : Attribute
{
    public InjectAttribute()
    {
    }

    public InjectAttribute(object name)
    {
        this.name = name;
    }

    public object name { get; private set; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute
{
}
