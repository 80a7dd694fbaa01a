/// <summary>
/// Makes the GameProperties bound in the root context.
/// </summary>
public class GamePropertiesFactoryBean
{
    public static GameProperties Create()
    {
        return new GameProperties();
    }
}
