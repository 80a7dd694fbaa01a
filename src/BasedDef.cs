using Mmo;

/// <summary>
/// Base of every config row: tables are keyed by Id.
/// </summary>
public class BasedDef
{
    public int Id { get; set; }

    public override string ToString()
    {
        return ObjectUtils.ToStringReflection(this);
    }
}
