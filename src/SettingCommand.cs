using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Serves the setting requests: Setting_GetItemValues answers with Setting_ItemValues (a
/// dictionary by SettingItemType); Setting_SetItemValueReq carries a
/// KeyValuePair&lt;SettingItemType, object&gt; to store.
/// </summary>
public class SettingCommand : EventCommand
{
    [Inject]
    public SettingManager settingManager { get; set; }

    public override void Execute()
    {
        Retain();
        dispatcher.AddListener(ApplicationCmd.Setting_GetItemValuesReq, OnGetItemValues);
        dispatcher.AddListener(ApplicationCmd.Setting_SetItemValueReq, OnSetItemValue);
    }

    void OnGetItemValues()
    {
        dispatcher.Dispatch(ApplicationCmd.Setting_ItemValues, settingManager.GetItemValues());
    }

    void OnSetItemValue(IEvent evt)
    {
        var item = (KeyValuePair<SettingItemType, object>)evt.data;
        settingManager.SetItemValue(item.Key, item.Value);
    }
}
