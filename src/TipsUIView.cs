/*
 * Shows short floating messages. Init loads the tip prefab and finds its container. Each Tips call
 * then spawns a localized text that rises and is destroyed when its tween ends.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class TipsUIView : View
{
    GameObject tipsTextFabs; // 页签预制体
    GameObject tipsTextCon;  // 页签容器

    [Inject]
    public IEventDispatcher dispatcher { get; set; }

    internal void Init()
    {
        tipsTextFabs = Util.GetObjPrefabs("TipsText", "MyPrefabs/TopUI/TipsText");
        tipsTextCon = this.gameObject.transform.Find("ScreenAdaption_TipsUI_Center").Find("TipsCon").gameObject;
    }

    internal void Tips(string key)
    {
        GameObject go = GameObject.Instantiate(tipsTextFabs);
        go.GetComponent<Text>().color = Color.white;
        go.GetComponent<I18nedText>().SetMessage(key, null);
        go.transform.SetParent(tipsTextCon.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        // After 1.2 s, iTween calls TipsOver by name on this object and passes the spawned text.
        // Renaming that private method would leave tips undestroyed.
        iTween.MoveTo(go, iTween.Hash("position", new Vector3(0f, 1f, 0f), "easetype", iTween.EaseType.easeInQuad, "time", 1.2f, "oncomplete", "TipsOver", "oncompleteparams", go, "oncompletetarget", this.gameObject));
        go.GetComponent<Animation>().Play();
    }

    private void TipsOver(GameObject gameObj)
    {
        GameObject.Destroy(gameObj);
    }
}
