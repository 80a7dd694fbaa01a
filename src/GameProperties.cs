/// <summary>
/// Application properties handed to the i18n setup; nothing reads a value from them yet.
/// </summary>
public class GameProperties
{
}
