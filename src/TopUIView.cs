/*
 * Drives the top bar's coin display and its coin fly animation. Init must run before either
 * method, because it finds the coin text, the fly container and the fly prefab that both methods
 * use. FlyEffect spawns copies of the prefab that curve from a start point to the coin text.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TopUIView : View
{
    GameObject coinText;
    GameObject MoveCoinPosObj;
    GameObject FlyMoveFabs;

    GameObject FlyCon;

    GameObject FlyNum;

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    internal void Init()
    {
        coinText = this.gameObject.transform.Find("ScreenAdaption_TopUI_RightUp").Find("CoinCon").Find("CoinConText").gameObject;
        MoveCoinPosObj = this.gameObject.transform.Find("ScreenAdaption_TopUI_RightUp").Find("CoinCon").Find("CoinConText").gameObject;
        FlyCon = this.gameObject.transform.Find("ScreenAdaption_TopUI_Center").Find("FlyCon").gameObject;
        FlyMoveFabs = Util.GetObjPrefabs("FlyMoveFabs", "MyPrefabs/Effect/FlyMoveFabs");
    }

    internal void UpdateCoinNum(int coinNum)
    {
        coinText.GetComponent<Text>().text = coinNum.ToString();
    }

    internal void FlyEffect(int num, Vector3 startPos, string startPosType = "coin", float posY = 100f, string loadImgName = "", string loadImgPath = "",float scale = 1f, Action callBack = null)
    {
        // Sets the sprite on the prefab itself, so later calls with no image name keep the last
        // sprite used.
        if (loadImgName != "")
        {
            FlyMoveFabs.GetComponent<Image>().sprite = Util.GetSpritePrefabs(loadImgName, loadImgPath);
        }

        // At most 10 objects fly; a request for 25 spawns 10.
        if (num > 10)
        {
            num = 10;
        }
        for (int i = 0; i < num; i++)
        {
            GameObject flyMove = GameObject.Instantiate(FlyMoveFabs);
            flyMove.transform.SetParent(FlyCon.gameObject.transform);
            // Uses the start x and y as world coordinates, then sets local z to 0 under the fly
            // container.
            Vector3 pos = flyMove.transform.position;
            pos.x = startPos.x;
            pos.y = startPos.y;
            pos.z = 0;
            flyMove.transform.position = pos;
            flyMove.transform.localPosition = new Vector3(flyMove.transform.localPosition.x, flyMove.transform.localPosition.y, 0);
            flyMove.transform.localScale = new Vector3(scale, scale, scale);

            flyMove.AddComponent<curve>();

            flyMove.GetComponent<curve>().StartMove(flyMove.transform.position, new Vector3(MoveCoinPosObj.transform.position.x, MoveCoinPosObj.transform.position.y, 0), false, 0.5f);

            if (callBack != null)
            {
                // Only the last spawned object carries the callback, so at most one object holds
                // it. With num of 0 or less, nothing spawns and the callback is never attached.
                if (i == (num - 1))
                {
                    flyMove.GetComponent<curve>().endCallBack = callBack;
                }
            }
        }

    }
}
