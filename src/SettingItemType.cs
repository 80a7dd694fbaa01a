/*
 * Enumerates the settings items: locale, sound effects and music.
 */
using LitJson;
using System.Reflection.Emit;

public enum SettingItemType
{
    SettingLocale,
    SoundEffect,
    SoundMusic,
}
