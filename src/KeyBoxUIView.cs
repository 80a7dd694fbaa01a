/*
 * Shows the nine-box key panel and keeps its tiles and button panels in step with the model. Init
 * caches the child objects and must run before ShowVisible, which builds the tiles once, resets
 * the ad chances and dispatches a reset event; the mediator answers by calling ReSetValueBack,
 * which renews the model's box list and redraws every tile. ResetBtnConState picks which of the
 * key, ad or exit panels is shown from the opened count, the key count and the remaining ad
 * chances.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class KeyBoxUIView : View
{
    /// <summary>
    /// 重新设置物品的值，一般都是初始化的时候用一次
    /// </summary>
    internal const string Event_ReSetValueData = "Event_ReSetValueData";
    internal const string Event_OnClick_AddAdKey = "Event_OnClick_AddAdKey";
    internal const string Event_OnClickCloseBtn = "OnClickCloseBtn";

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    GameObject coinText, valueContent, exitCon, exitBtn,adCon,adBtn,adGiveUpBtn,keyCon, itemPrabs;
    public int AdTimesLeft = 2;

    internal void Init()
    {
        itemPrabs = Util.GetObjPrefabs("KeyBoxItem", "MyPrefabs/KeyBoxUI/KeyBoxItem");
        valueContent = transform.Find("ScreenAdaption_OverUI_Center").Find("Center").Find("BoxCon").Find("Scroll View").Find("Viewport").Find("Content").gameObject;

        exitCon = transform.Find("ScreenAdaption_OverUI_Center").Find("BtnCon").Find("ExitCon").gameObject;
        exitBtn= exitCon.transform.Find("ExitBtn").gameObject;

        adCon = transform.Find("ScreenAdaption_OverUI_Center").Find("BtnCon").Find("AdCon").gameObject;
        adBtn = adCon.transform.Find("AdBtn").gameObject;
        adGiveUpBtn = adCon.transform.Find("GiveUpBtn").gameObject;
        keyCon = transform.Find("ScreenAdaption_OverUI_Center").Find("BtnCon").Find("ChoiceCon").gameObject;

        adBtn.AddComponent<Button>().onClick.AddListener(OnClick_AddAdKey);
        adGiveUpBtn.AddComponent<Button>().onClick.AddListener(OnClickCloseBtn);
        exitBtn.AddComponent<Button>().onClick.AddListener(OnClickCloseBtn);
    }

    public override void ShowVisible(bool visible)
    {
        base.ShowVisible(visible);
        if (visible)
        {
            // Tiles are built only the first time the panel opens; later openings reuse them.
            if (valueContent.transform.childCount == 0)
            {
                InitValueContent();
            }
            AdTimesLeft = 2;
            ReSetValue();
        }
    }

    void InitValueContent()
    {//箱子一共9个
        for (int i = 0; i < 9; i++)
        {
            // Child order matches id, which GetVluePosition and ReSetValueBack rely on when they
            // index children by id.
            GameObject itemGo = GameObject.Instantiate(itemPrabs);
            itemGo.transform.SetParent(valueContent.transform);
            // SetParent keeps the world transform by default, so scale and local z are reset to
            // sit flat in the content.
            itemGo.transform.localScale = Vector3.one;
            Vector3 temp = itemGo.transform.localPosition;
            temp.z = 0f;
            itemGo.transform.localPosition = temp;
            itemGo.AddComponent<KeyBoxItemData>().id = i;
        }
    }

    void ReSetValue()
    {
        dispatcher.Dispatch(Event_ReSetValueData);
    }

    internal void ReSetValueBack(Model model)
    {
        // The model's list is renewed before reading, so the loop below draws whatever
        // SetNewKeyBoxList leaves; it needs at least nine entries.
        model.SetNewKeyBoxList();
        for (int i = 0; i < 9; i++)
        {
            if (model.GetKeyBoxList()[i].state == 0)
            {
                valueContent.transform.GetChild(i).Find("Bg").Find("ShowReward").gameObject.SetActive(false);
                valueContent.transform.GetChild(i).Find("Bg").Find("Box").gameObject.SetActive(true);
                // Resets the lid rotation so a tile that was opened before shows closed again.
                valueContent.transform.GetChild(i).Find("Bg").Find("Box").Find("Muxiang_moxing").Find("Muxiang_gaizi1").rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            }
            else if (model.GetKeyBoxList()[i].state == 1)
            {
                valueContent.transform.GetChild(i).Find("Bg").Find("ShowReward").gameObject.SetActive(true);
                valueContent.transform.GetChild(i).Find("Bg").Find("Box").gameObject.SetActive(false);
                ResetOne(model, i);
            }
            // Called after the tile's objects are switched so its button matches the renewed
            // state, even if the tile's Start has not yet run.
            valueContent.transform.GetChild(i).GetComponent<KeyBoxItemData>().CheckBtnEnable();
        }

        ResetBtnConState(model);
    }

    void ResetOne(Model model, int index)
    {
        if (index >= 9)
        {
            return;
        }
        // The icon is replaced only when both name and path are set; the amount text is always
        // written.
        if (model.GetKeyBoxList()[index].iconName != "" && model.GetKeyBoxList()[index].iconPath != "")
        {
            valueContent.transform.GetChild(index).Find("Bg").Find("ShowReward").Find("Icon").GetComponent<Image>().sprite = Util.GetSpritePrefabs(model.GetKeyBoxList()[index].iconName, model.GetKeyBoxList()[index].iconPath);
            valueContent.transform.GetChild(index).Find("Bg").Find("ShowReward").Find("Icon").GetComponent<Image>().SetNativeSize();
        }
        valueContent.transform.GetChild(index).Find("Bg").Find("ShowReward").Find("NumText").GetComponent<Text>().text = model.GetKeyBoxList()[index].num.ToString();
    }

    internal Vector3 GetVluePosition(int id)
    {
        return valueContent.transform.GetChild(id).transform.position;
    }

    internal void ResetBtnConState(Model model)
    {
        int num = 0;
        for (int i = 0; i < 9; i++)
        {
            if (model.GetKeyBoxList()[i].state == 1)
            {
                num++;
            }
        }
        // With all nine opened, only the exit panel shows, whatever keys remain.
        if (num >= 9)
        {
            keyCon.SetActive(false);
            exitCon.SetActive(true);
            adCon.SetActive(false);
        }
        else
        {
            if (model.GetKeyBoxKeyNum() > 0)
            {
                keyCon.SetActive(true);
                exitCon.SetActive(false);
                adCon.SetActive(false);
                // All three key slots are first set to the KeyBoxUI_8 sprite, then the first
                // key-count slots to KeyBoxUI_7; with 2 keys, slots 0 and 1 show _7 and slot 2
                // shows _8.
                for (int i = 0; i < 3; i++)
                {
                    keyCon.transform.Find("KeyListCon").GetChild(i).gameObject.GetComponent<Image>().sprite = Util.GetSpritePrefabs("KeyBoxUI_8", "MyImg/UI/KeyBoxUI/KeyBoxUI_8");
                }
                for (int i = 0; i < model.GetKeyBoxKeyNum(); i++)
                {
                    keyCon.transform.Find("KeyListCon").GetChild(i).gameObject.GetComponent<Image>().sprite = Util.GetSpritePrefabs("KeyBoxUI_7", "MyImg/UI/KeyBoxUI/KeyBoxUI_7");
                }

            }
            else
            {
                // Without keys, the ad panel shows while ad chances remain; once they run out the
                // exit panel shows instead.
                if (AdTimesLeft > 0)
                {
                    keyCon.SetActive(false);
                    exitCon.SetActive(false);
                    adCon.SetActive(true);
                }
                else
                {
                    keyCon.SetActive(false);
                    exitCon.SetActive(true);
                    adCon.SetActive(false);
                }
            }
        }
    }


    void OnClick_AddAdKey()
    {
        dispatcher.Dispatch(Event_OnClick_AddAdKey);
    }
    void OnClickCloseBtn()
    {
        dispatcher.Dispatch(Event_OnClickCloseBtn);
    }
}
