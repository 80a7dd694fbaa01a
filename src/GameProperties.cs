/// <summary>
/// Application properties handed to the i18n setup.
/// </summary>
public class GameProperties
{
}
