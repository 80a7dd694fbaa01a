/*
 * Drives a shop panel with two tabs of unlockable items, type 2 and type 3, each shown as up to
 * six slots under its own parent object. Init wires the buttons and opens the type 2 tab, and
 * ShowVisible fills each tab from shop definitions the first time, building one ItemParmater per
 * slot to hold its lock and selection state. Ownership and the chosen item of each type persist in
 * PlayerPrefs keys built from the item id or type, so a later build restores the same state. The
 * draw button only dispatches buyItem; the draw itself runs when getItem is called. Its coroutine
 * picks a random locked item, unlocks and selects it, and advances that type's saved draw count
 * and price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Common;
using System.Collections;
using strange.extensions.dispatcher.api;

public class NewShopUIView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }
    [Inject] public GameOptions GameOptions { get; set; }
    [Inject] public Model model { get; set; }
    GameDefManager gameDefManager;
    GameObject ExitBtn;
    public GameObject ChouJiangBtn;
    GameObject ToLeftPageBtn;
    GameObject ToRightPageBtn;
    GameObject ItemListPar;
    GameObject ItemListPar3;
    GameObject SelectUI;
    GameObject SelectStamp;
    /// <summary>
    /// Picks which tab's list, count key and price the shared methods use; ChangeMainPage sets it
    /// to 2 or 3.
    /// </summary>
    internal int ShopType = 2;///2是皮肤，3是印章
    /// <summary>
    /// Slot whose selection marker is currently on for type 2; stays null until a selected item is
    /// built or picked.
    /// </summary>
    Transform totalSelectItemType2;
    Transform totalSelectItemType3;
    /// <summary>
    /// Per-slot runtime state; item links back to the slot so selection changes can toggle its
    /// markers.
    /// </summary>
    public class ItemParmater
    {
        public Transform item;
        public int type;
        public int id;
        public bool isSelect;
        public bool isLock;
    }
    /// <summary>
    /// Filled by InitItemList in slot order; ShowVisible treats an empty list as not yet built.
    /// </summary>
    List<ItemParmater> loaclItemListType2 = new List<ItemParmater>();

    List<ItemParmater> loaclItemListType3 = new List<ItemParmater>();

    /// <summary>
    /// Rebuilt on every read by filtering the list, so it reflects unlocks made by a draw; each
    /// read returns a new list.
    /// </summary>
    public List<ItemParmater> LockLoaclItemListType2
    {
        get
        {
            return loaclItemListType2.Where(Item => { return Item.isLock; }).ToList();
        }
    }

    public List<ItemParmater> LockLoaclItemListType3
    {
        get
        {
            return loaclItemListType3.Where(Item => { return Item.isLock; }).ToList();
        }
    }
    /// <summary>
    /// Must run before ShowVisible and the other methods, since it resolves every child object they
    /// touch; listeners are added without removal, so each call adds another handler per button.
    /// </summary>
    internal void Init()
    {
        gameDefManager = StrangeIocUtils.GetInstance<GameDefManager>();
        ExitBtn = transform.Find("Bg").Find("title/exit").gameObject;
        ChouJiangBtn = transform.Find("Bg").Find("bottom/choujang").gameObject;
        ToLeftPageBtn = transform.Find("Bg").Find("center/pageChange/left").gameObject;
        ToRightPageBtn = transform.Find("Bg").Find("center/pageChange/right").gameObject;
        ItemListPar = transform.Find("Bg").Find("center/itemSelect").gameObject;
        ItemListPar3 = transform.Find("Bg").Find("center/itemSelect3").gameObject;

        SelectUI = transform.Find("Bg").Find("title/typeSelect/skin").gameObject;
        SelectStamp = transform.Find("Bg").Find("title/typeSelect/stamp").gameObject;

        SelectUI.GetComponent<Button>().onClick.AddListener(delegate { ChangeMainPage("UI"); });
        SelectStamp.GetComponent<Button>().onClick.AddListener(delegate { ChangeMainPage("Stamp"); });

        // Closing sends ArenaStateChange with true, the opposite of the false that ShowVisible
        // sends on opening.
        ExitBtn.GetComponent<Button>().onClick.AddListener(delegate {
            dispatcher.Dispatch(NewShopUIEvent.ArenaStateChange, true);
            gameObject.SetActive(false);
            Singleton<TowerModel>.Instance.isShowRedCoinView = true;
        });

        // int.Parse throws on a non-numeric option string, which would stop the rest of Init here.
        watchAdGetGoldCount = int.Parse(gameDefManager.GetGameOptionString(1061));

        //获取抽奖费用
        GetActiveChoujiangCost();
        ChouJiangBtn.GetComponent<Button>().onClick.AddListener(CostGoldToGetItem);
        CheckGetItemBtnState();
        ChangeMainPage("UI");
    }

    int watchAdGetGoldCount;

    /// <summary>
    /// Hides the draw button when the active tab has no locked items, which includes a tab whose
    /// list is not built yet; e.g. ShopType 3 with all six stamps unlocked gives Count 0 and hides
    /// it.
    /// </summary>
    internal void CheckGetItemBtnState()
    {
        if (ShopType ==2&&LockLoaclItemListType2.Count == 0)
        {
            ChouJiangBtn.gameObject.SetActive(false);
        }else if(ShopType == 3 && LockLoaclItemListType3.Count == 0)
        {
            ChouJiangBtn.gameObject.SetActive(false);
        }
        else
        {
            ChouJiangBtn.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Each tab's list is built only while empty, so slots are set up once per view and later shows
    /// only refresh the button and the arena state.
    /// </summary>
    public override void ShowVisible(bool visible)
    {
        base.ShowVisible(visible);
        if (visible)
        {
            if (loaclItemListType2.Count == 0)
            {
                InitItemList(2);
            }
            if (loaclItemListType3.Count == 0)
            {
                InitItemList(3);
            }
            CheckGetItemBtnState();
            dispatcher.Dispatch(NewShopUIEvent.ArenaStateChange, false);
        }
    }

    /// <summary>
    /// Child 0 is skipped by both loops, so slot i (1 to 6) holds definition i-1. Ids are
    /// type*1000+i, e.g. type 3 reads 3001 to 3006; missing ids are dropped, so with 3002 absent
    /// slot 2 gets 3003.
    /// </summary>
    void InitItemList(int type)
    {
        Transform parentItem;
        if (type == 2)
        {
            parentItem = ItemListPar.transform;
        }
        else
        {
            parentItem = ItemListPar3.transform;
        }

        //跳过第一个子物体
        for (int i = 1; i < parentItem.transform.childCount; i++)
        {
            // Every slot is hidden and its button listeners cleared first, so slots beyond the
            // found definitions stay hidden and a rebuilt slot keeps no old handler.
            parentItem.transform.GetChild(i).gameObject.SetActive(false);
            parentItem.transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        }

        
        List<ShopItemDef> l_sid = new List<ShopItemDef>();
        for (int i = 1; i < 7; i++)
        {
            ShopItemDef temporarySid = gameDefManager.GetShopItemDefById(type * 1000 + i);
            if (temporarySid != null)
            {
                l_sid.Add(temporarySid);
            }

        }
        for (int i = 1; i < 7; i++)
        {
            // Stops once all found definitions are placed; the parent needs a child for each of
            // them after child 0, or GetChild throws.
            if (i > l_sid.Count)
            {
                break;
            }
            ClearItem(parentItem.transform.GetChild(i));
            InitItem(parentItem.transform.GetChild(i), l_sid[i - 1]);
        }
    }

    /// <summary>
    /// Child 1 of the slot's inner button is the selection marker and child 2 the lock cover;
    /// InitItem sets both again right after.
    /// </summary>
    void ClearItem(Transform item)
    {
        item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        item.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
    }

    void InitItem(Transform item, ShopItemDef sid)
    {

        ItemParmater ip = returnLocalItem(sid);
        // Icon sprite is loaded from Resources by the definition's Type and SkinId; a missing
        // asset yields a null sprite.
        item.GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("NewSkin/shop/"+sid.Type+"/"+sid.SkinId, typeof(Sprite)) as Sprite;
        item.gameObject.SetActive(true);

        //先判断未解锁的ui是不是已获得
        item.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(!(sid.freeUnlock == 1));
        if (PlayerPrefs.HasKey("NewShopUIView_Item_AlreadyGet_" + sid.Id))
        {
            item.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
            ip.isLock = false;
        }

        //判断解锁ui是否已选中
        item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(sid.freeUnlock == 1);
        if (PlayerPrefs.HasKey("NewShopUIView_Item_totalSelect_Type" + sid.Type))
        {
            if (PlayerPrefs.GetInt("NewShopUIView_Item_totalSelect_Type" + sid.Type) == sid.Id)
            {
                item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
                ip.isSelect = true;
                if (sid.Type == 2)
                {
                    totalSelectItemType2 = item;
                }
                else
                {
                    totalSelectItemType3 = item;
                }
            }
            else
            {
                item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
                ip.isSelect = false;
            }
        }
        else
        {
            // With no saved selection, a free item saves its id at once; later items in the same
            // build find the key and compare against it, so the first free slot keeps the
            // selection.
            if (sid.freeUnlock == 1)
            {
                PlayerPrefs.SetInt("NewShopUIView_Item_totalSelect_Type" + sid.Type, sid.Id);
                if (sid.Type == 2)
                {
                    totalSelectItemType2 = item;
                }
                else
                {
                    totalSelectItemType3 = item;
                }
                ip.isSelect = true;
            }
        }

        // The listener captures this ip, so a click runs changeUIorStamp for exactly this slot.
        item.GetChild(0).GetChild(0).GetComponent<Button>().onClick.AddListener(delegate { changeUIorStamp(ip); });

        // Locked items get a disabled button; a draw enables it when it unlocks the item.
        item.GetChild(0).GetChild(0).GetComponent<Button>().enabled = !ip.isLock;

        ip.item = item;

        if(sid.Type == 2)
        {
            loaclItemListType2.Add(ip);
        }
        else
        {
            loaclItemListType3.Add(ip);
        }
    }

    ItemParmater returnLocalItem(ShopItemDef sid)
    {
        // isSelect starts false and item stays null until InitItem sets them.
        ItemParmater ip = new ItemParmater() { id = sid.Id, isLock = !(sid.freeUnlock == 1), type = sid.Type };
        return ip;
    }
    /// <summary>
    /// Hides the previous marker of the item's type, clears the first flagged item, flags the one
    /// with this id, shows its marker, saves the id and dispatches ChangeUI for type 2 or
    /// ChangeStamp otherwise.
    /// </summary>
    void changeUIorStamp(ItemParmater ip)
    {
        ip.isSelect = true;
        if (ip.type == 2)
        {
            if(totalSelectItemType2!= null)
                totalSelectItemType2.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
            loaclItemListType2.Where(n => { return n.isSelect; }).FirstOrDefault().isSelect = false;
            loaclItemListType2.Where(n => { return n.id==ip.id; }).FirstOrDefault().isSelect = true;
            totalSelectItemType2 = ip.item;
            totalSelectItemType2.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            if (totalSelectItemType3 != null)
                totalSelectItemType3.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
            loaclItemListType3.Where(n => { return n.isSelect; }).FirstOrDefault().isSelect = false;
            loaclItemListType3.Where(n => { return n.id == ip.id; }).FirstOrDefault().isSelect = true;
            totalSelectItemType3 = ip.item;
            totalSelectItemType3.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
        // Saving the id lets InitItem restore this choice on the next build.
        PlayerPrefs.SetInt("NewShopUIView_Item_totalSelect_Type" + ip.type, ip.id);
        if (ip.type == 2)
        {
            dispatcher.Dispatch(NewShopUIEvent.ChangeUI);
        }
        else
        {
            dispatcher.Dispatch(NewShopUIEvent.ChangeStamp);
        }


    }
    /// <summary>
    /// Events this view sends through its dispatcher, all with no data except ArenaStateChange,
    /// which carries a bool.
    /// </summary>
    public enum NewShopUIEvent
    {
        watchAd,
        buyItem,
        ChangeUI,
        ChangeStamp,
        ArenaStateChange
    }

    /// <summary>
    /// Draws made for the tab last loaded; GetActiveChoujiangCost reloads it from PlayerPrefs and
    /// the draw coroutine increments it.
    /// </summary>
    internal int ChouJiangCout;
    internal int ChouJiangCost;
    void GetChouJiangCost(int itemType)
    {
        // From five draws on the cost is fixed at 999999999 and no price lookup runs.
        if (ChouJiangCout >= 5)
        {
            ChouJiangCost = 999999999;
            return;
        }
        // Looks up the row for this type and the next draw number, e.g. count 2 asks for buy 3.
        ChouJiangCost = gameDefManager.GetShopPriceDefByTypeAndBuy(itemType, ChouJiangCout + 1).Price;
    }
    void CostGoldToGetItem()
    {
        // Only dispatches buyItem; no gold or price check happens in this view.
        dispatcher.Dispatch(NewShopUIEvent.buyItem);
    }
    void WatchAdToGetGold()
    {
        dispatcher.Dispatch(NewShopUIEvent.watchAd);
    }

    internal void getItem(int type)
    {
        // Any type other than 2 reads the type 3 list. The list is a snapshot, so unlocks made
        // during the coroutine don't change it.
        List<ItemParmater> allItem = new List<ItemParmater>();
        if (type == 2)
        {
            foreach (var item in loaclItemListType2)
            {
                if (item.isLock)
                {
                    allItem.Add(item);
                }
            }
        }
        else
        {
            foreach (var item in loaclItemListType3)
            {
                if (item.isLock)
                {
                    allItem.Add(item);
                }
            }
        }

        StartCoroutine(ChouJiangIE(allItem));
    }

    /// <summary>
    /// Waits one frame, then with more than one candidate flashes the marker across random slots
    /// 2×Count times at 0.1 s each; the slot shown on the last step wins. E.g. 4 locked items give
    /// 8 steps, about 0.8 s.
    /// </summary>
    IEnumerator ChouJiangIE(List<ItemParmater> allItem)
    {
        yield return null;
        //播放抽奖动效
        ItemParmater temporarI = allItem[UnityEngine.Random.Range(0, allItem.Count)];
        Transform totalSelectItem;
        if (temporarI.type == 2)
        {
            totalSelectItem = totalSelectItemType2;
            if (totalSelectItemType2 != null)
                totalSelectItemType2.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            totalSelectItem = totalSelectItemType3;
            if (totalSelectItemType3 != null)
                totalSelectItemType3.transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        }
        if (allItem.Count == 1)
        {
            temporarI = allItem[0];
        }
        else
        {
            for (int i = 0; i < allItem.Count * 2; i++)
            {
                if(totalSelectItem != null)
                totalSelectItem?.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
                int failCount = 0;
                // Rerolls at most five times so the same slot is not shown twice in a row; after
                // five misses the repeat is kept, which bounds the loop.
                while (totalSelectItem == temporarI.item)
                {
                    if (failCount >= 5)
                        break;
                    failCount++;
                    temporarI = allItem[UnityEngine.Random.Range(0, allItem.Count)];
                }
                Debug.LogFormat("当前显示的红框id为{0}", temporarI.id);
                totalSelectItem = temporarI.item;
                temporarI.item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
                yield return new WaitForSeconds(.1f);
            }
        }


        // The winner is unlocked on screen: button enabled, icon and marker on, lock cover off.
        temporarI.item.GetChild(0).GetChild(0).GetComponent<Button>().enabled = true;
        temporarI.item.GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
        temporarI.item.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
        temporarI.item.GetChild(0).GetChild(0).GetChild(2).gameObject.SetActive(false);
        if (temporarI.type == 2)
        {
            totalSelectItemType2 = temporarI.item;
            if (loaclItemListType2.Where(n => { return n.isSelect; }).FirstOrDefault() != null)
            {
                loaclItemListType2.Where(n => { return n.isSelect; }).FirstOrDefault().isSelect = false;
            }
            loaclItemListType2.Where(n => { return n.id == temporarI.id; }).FirstOrDefault().isSelect = true;
            loaclItemListType2.Where(n => { return n.id == temporarI.id; }).FirstOrDefault().isLock =false;
        }
        else
        {
            totalSelectItemType3 = temporarI.item;
            if (loaclItemListType3.Where(n => { return n.isSelect; }).FirstOrDefault() != null)
            {
                loaclItemListType3.Where(n => { return n.isSelect; }).FirstOrDefault().isSelect = false;
            }
            loaclItemListType3.Where(n => { return n.id == temporarI.id; }).FirstOrDefault().isSelect = true;
            loaclItemListType3.Where(n => { return n.id == temporarI.id; }).FirstOrDefault().isLock = false;

        }
        // InitItem only checks that this key exists, so the stored 0 is never read.
        PlayerPrefs.SetInt("NewShopUIView_Item_AlreadyGet_" + temporarI.id, 0);
        PlayerPrefs.SetInt("NewShopUIView_Item_totalSelect_Type" + temporarI.type, temporarI.id);
        // Reads the drawn type's count from its own key, since the visible tab may have changed
        // while the draw was running; the current tab's count is reloaded below.
        ChouJiangCout = PlayerPrefs.GetInt("NewShopUIView_ChouJiangCoutType" + temporarI.type, 0) + 1;
        PlayerPrefs.SetInt("NewShopUIView_ChouJiangCoutType" + temporarI.type, ChouJiangCout);
        if (temporarI.type == 2)
        {
            dispatcher.Dispatch(NewShopUIEvent.ChangeUI);
        }
        else
        {
            dispatcher.Dispatch(NewShopUIEvent.ChangeStamp);
        }
        // Overwrites ChouJiangCout with the visible tab's saved count, so the increment above
        // lasts only through PlayerPrefs.
        GetActiveChoujiangCost();
        CheckGetItemBtnState();
    }
    void ChangeMainPage(string pageName)
    {
        // Both lists are hidden first, so an unknown page name leaves neither shown and ShopType
        // unchanged.
        ItemListPar.gameObject.SetActive(false);
        ItemListPar3.gameObject.SetActive(false);
        switch (pageName)
        {
            case "UI":
                // The active tab shows its selected and y children and hides g; the other tab gets
                // the reverse.
                ItemListPar.gameObject.SetActive(true);
                SelectUI.transform.Find("selected").gameObject.SetActive(true);
                SelectUI.transform.Find("y").gameObject.SetActive(true);
                SelectUI.transform.Find("g").gameObject.SetActive(false);

                SelectStamp.transform.Find("selected").gameObject.SetActive(false);
                SelectStamp.transform.Find("y").gameObject.SetActive(false);
                SelectStamp.transform.Find("g").gameObject.SetActive(true);
                ShopType = 2;
                break;
            case "Stamp":
                ItemListPar3.gameObject.SetActive(true);

                SelectUI.transform.Find("selected").gameObject.SetActive(false);
                SelectUI.transform.Find("y").gameObject.SetActive(false);
                SelectUI.transform.Find("g").gameObject.SetActive(true);

                SelectStamp.transform.Find("selected").gameObject.SetActive(true);
                SelectStamp.transform.Find("y").gameObject.SetActive(true);
                SelectStamp.transform.Find("g").gameObject.SetActive(false);
                ShopType = 3;
                break;
        }
        // The price and button state are refreshed for the new ShopType.
        GetActiveChoujiangCost();
        CheckGetItemBtnState();
    }

    void GetActiveChoujiangCost()
    {
        switch (ShopType)
        {
            case 2:
                // A missing count key is created as 0 so later reads find it; for a ShopType other
                // than 2 or 3 the previous count is kept.
                if (PlayerPrefs.HasKey("NewShopUIView_ChouJiangCoutType2"))
                {
                    ChouJiangCout = PlayerPrefs.GetInt("NewShopUIView_ChouJiangCoutType2");
                   
                }
                else
                {
                    ChouJiangCout = 0;
                    PlayerPrefs.SetInt("NewShopUIView_ChouJiangCoutType2", ChouJiangCout);
                    
                }
                break;
            case 3:
                if (PlayerPrefs.HasKey("NewShopUIView_ChouJiangCoutType3"))
                {
                    ChouJiangCout = PlayerPrefs.GetInt("NewShopUIView_ChouJiangCoutType3");
                }
                else
                {
                    ChouJiangCout = 0;
                    PlayerPrefs.SetInt("NewShopUIView_ChouJiangCoutType3", ChouJiangCout);

                }
                break;
        }
        GetChouJiangCost(ShopType);
    }
}
