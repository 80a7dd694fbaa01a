using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

/// <summary>
/// The prize wheel: six items on a plate that spins to the drawn one, a free draw once a day, an
/// ad draw for the other daily spins, and a gift box that fills with spins.
/// </summary>
public class TurnUIView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    private const int ItemCount = 6;
    private const float SpinTime = 3f;

    private Transform plate;
    private readonly Transform[] items = new Transform[ItemCount];
    private GameObject freeBtn, adBtn, giftBtn;
    private Text timesText, giftBoxText;
    private bool isTurning, isGiftReady, canSpin = true;

    internal void Init()
    {
        Transform center = transform.Find("Center");
        plate = center.Find("TurnPlate");
        for (int i = 0; i < ItemCount; i++)
        {
            items[i] = plate.Find("Item" + (i + 1));
        }
        freeBtn = center.Find("FreeBtn").gameObject;
        adBtn = center.Find("AdBtn").gameObject;
        giftBtn = center.Find("GiftBox").gameObject;
        timesText = center.Find("TimesText").GetComponent<Text>();
        giftBoxText = giftBtn.transform.Find("Text").GetComponent<Text>();

        // Buttons are added here, so Init runs once per view.
        freeBtn.AddComponent<Button>().onClick.AddListener(() => Draw("free"));
        adBtn.AddComponent<Button>().onClick.AddListener(() => Draw("ad"));
        giftBtn.AddComponent<Button>().onClick.AddListener(OnClickGiftBtn);
        transform.Find("CloseBtn").gameObject.AddComponent<Button>().onClick.AddListener(OnClickCloseBtn);
    }

    /// <summary>
    /// Each item shows its reward icon and count from the turnTable rows 1-6.
    /// </summary>
    internal void InitTurnUIValue()
    {
        for (int i = 0; i < ItemCount; i++)
        {
            TurnTableDef def = GameDefManager.INSTANCE.GetTurnItemValueById(i + 1);
            if (def == null)
            {
                continue;
            }
            items[i].Find("Icon").GetComponent<Image>().sprite = Util.GetSpritePrefabs(def.ShowImg, "MyImg/UI/TurnUI/" + def.ShowImg);
            items[i].Find("NumText").GetComponent<Text>().text = "x" + def.Number;
        }
    }

    public override void ShowVisible(bool visible)
    {
        base.ShowVisible(visible);
        if (visible)
        {
            dispatcher.Dispatch("Event_CheckTurnTimes");
            dispatcher.Dispatch("Event_CheckTurnAdBtnState");
            dispatcher.Dispatch("Event_ArenaBtnStateChange", false);
        }
    }

    /// <summary>
    /// The box opens once the spins since the last opening reach option 1043.
    /// </summary>
    internal void RefreshGiftBoxState(int times)
    {
        int max = GameDefManager.INSTANCE.GameOptions.Turn_GiftBoxMaxTimes;
        isGiftReady = max > 0 && times >= max;
        giftBoxText.text = times + "/" + max;
    }

    /// <summary>
    /// Spins at least three turns and stops with the drawn item (id 1-6, 60 degrees apart) at the
    /// top, then reports Event_TurnComplete.
    /// </summary>
    internal void OnClickDrawSucc(int id)
    {
        float angle = -(3 * 360f + (id - 1) * 360f / ItemCount);
        DOTween.To(() => plate.localEulerAngles, v => plate.localEulerAngles = v, new Vector3(0, 0, angle), SpinTime)
            .OnComplete(() =>
            {
                isTurning = false;
                dispatcher.Dispatch("Event_TurnComplete");
            });
    }

    internal Vector3 GetItemPos(int id)
    {
        return items[id - 1].position;
    }

    internal Vector3 GetGiftBoxPos()
    {
        return giftBtn.transform.position;
    }

    /// <summary>
    /// Spins left today out of option 1042 (no limit when it is 0).
    /// </summary>
    internal void CheckTurnTimes(int spins)
    {
        int daily = GameDefManager.INSTANCE.GameOptions.Turn_DailyTimes;
        canSpin = daily <= 0 || spins < daily;
        timesText.text = daily <= 0 ? "" : Math.Max(0, daily - spins).ToString();
    }

    /// <summary>
    /// The free draw is offered when the last free spin (Unix seconds) was before today; else the
    /// ad draw.
    /// </summary>
    internal void CheckTurnAdBtnState(int lastFreeTime)
    {
        bool free = DateTimeOffset.FromUnixTimeSeconds(lastFreeTime).LocalDateTime.Date < DateTime.Today;
        freeBtn.SetActive(free);
        adBtn.SetActive(!free);
    }

    void Draw(string kind)
    {
        if (isTurning || (kind == "ad" && !canSpin))
        {
            return;
        }
        isTurning = true;
        dispatcher.Dispatch("Event_OnClickDrawBtn", kind);
    }

    void OnClickGiftBtn()
    {
        if (isGiftReady && !isTurning)
        {
            dispatcher.Dispatch("Event_OnClickGiftBtn");
        }
    }

    void OnClickCloseBtn()
    {
        if (!isTurning)
        {
            dispatcher.Dispatch("Event_CloseTurnUI");
        }
    }
}
