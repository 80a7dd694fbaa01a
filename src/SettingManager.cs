using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// The player's settings (locale and the two volumes), kept in the saved model.
/// </summary>
public class SettingManager
{
    [Inject]
    public Model model { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher dispatcher { get; set; }

    public IDictionary<SettingItemType, object> GetItemValues()
    {
        return new Dictionary<SettingItemType, object>
        {
            { SettingItemType.SettingLocale, model.GetLocale() },
            { SettingItemType.SoundEffect, model.GetSoundEffectVolume() },
            { SettingItemType.SoundMusic, model.GetSoundMusicVolume() },
        };
    }

    /// <summary>
    /// Stores one value and announces it; a locale change also goes out as Setting_LocaleChanged
    /// with the stored locale, so localized texts redraw.
    /// </summary>
    public void SetItemValue(SettingItemType type, object value)
    {
        switch (type)
        {
            case SettingItemType.SettingLocale:
                model.SetLocale((string)value);
                break;
            case SettingItemType.SoundEffect:
                model.SetSoundEffectVolume(System.Convert.ToDouble(value));
                break;
            case SettingItemType.SoundMusic:
                model.SetSoundMusicVolume(System.Convert.ToDouble(value));
                break;
        }
        dispatcher.Dispatch(ApplicationCmd.Setting_ItemValueUpdated, new KeyValuePair<SettingItemType, object>(type, GetItemValues()[type]));
        if (type == SettingItemType.SettingLocale)
        {
            dispatcher.Dispatch(ApplicationCmd.Setting_LocaleChanged, model.GetLocale());
        }
    }
}
