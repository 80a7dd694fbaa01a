/*
 * Runs the victory transition: new background and game canvases are placed under ContextView while
 * the old lock and floor planks animate open. The old canvases are then removed and the camera and
 * canvases are reset. FallStart must run first; it caches the prefabs and old objects and retags
 * the current canvases. Every later step is chained by Invoke delays. Measured from Falling,
 * UnderOpen runs at 1 s, DestroyLock at 2.5 s, DestroyOld at 3.3 s, ClosePassWay at 4 s,
 * ResetCamera at 4.5 s and FallComplete at 5.5 s, which reports to GameMediator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;

public class VictoryFall:MonoBehaviour
{
    GameObject CanvasBgPrefabs;
    GameObject CanvasGamePrefabs;

    GameObject OldUnderPlanLeft;
    GameObject OldUnderPlanRight;
    GameObject OldLock;
    GameObject OldGameSpart;

	// Use this for initialization
	void Start () {
		
	}
	
   public void FallStart()
   {
        CanvasBgPrefabs = Resources.Load("MyPrefabs/CanvasBgPrefabs") as GameObject;
        CanvasGamePrefabs = Util.GetObjPrefabs("CanvasGamePrefabs", "MyPrefabs/CanvasGamePrefabs");

        OldUnderPlanLeft = GameObject.FindGameObjectWithTag("UnderLeft");
        OldUnderPlanRight = GameObject.FindGameObjectWithTag("UnderRight");

        OldLock = GameObject.FindGameObjectWithTag("LockRing");

        // Retagging before Falling instantiates the replacements keeps later lookups by the
        // CanvasBg and CanvasGame tags from returning the old canvases. DestroyOld still finds the
        // old canvases through the Old tags.
        GameObject.FindGameObjectWithTag("CanvasBg").tag = "CanvasBgOld";
        GameObject.FindGameObjectWithTag("CanvasGame").tag = "CanvasGameOld";

        GameObject.FindGameObjectWithTag("LockRing").tag = "LockRingOld";

        OldGameSpart = GameObject.FindGameObjectWithTag("GameSpart");


        Invoke("Falling", 0);
       
    }

    public void Falling()
    {
        GameObject temp = GameObject.Instantiate(CanvasBgPrefabs);
        temp.name = "CanvasBg";
        temp.transform.SetParent(GameObject.FindGameObjectWithTag("ContextView").transform);
        temp.transform.localPosition = new Vector3(0,-21.8f,90);

        GameObject temp2 = GameObject.Instantiate(CanvasGamePrefabs);
        temp2.name = "CanvasGame";
        temp2.transform.SetParent(GameObject.FindGameObjectWithTag("ContextView").transform);
        temp2.transform.localPosition = new Vector3(0,-21.98f,65.45f);

        // This plays the animation on the lock's parent; the lock's own animation waits for
        // UnderOpen.
        OldLock.transform.parent.gameObject.GetComponent<Animation>().Play();

        OldUnderPlanLeft.GetComponent<Animation>().Play();
        // Untagging the old planks keeps the UnderLeft and UnderRight lookups in a later FallStart
        // from finding them.
        OldUnderPlanLeft.tag = "Untagged";

        OldUnderPlanRight.GetComponent<Animation>().Play();
        OldUnderPlanRight.tag = "Untagged";

        GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().ReplaceBgSkin();


        Invoke("UnderOpen", 1);

        Singleton<TowerSignalManager>.Instance.ViewSignalManager.RefreshMainViewMissionSignal.Dispatch();
    }

    void UnderOpen()
    {
        // Turning off isKinematic hands the lock to physics, so the upward force on the next line
        // can move it.
        OldLock.GetComponent<Rigidbody>().isKinematic = false;
        OldLock.GetComponent<Rigidbody>().AddForce(0f, 300f, 0f);
        OldLock.GetComponent<Animation>().Play();

        OldGameSpart.GetComponent<Animation>().Play();

        // Each plank's default clip is swapped to its open clip before Play, so Play runs the open
        // animation.
        OldUnderPlanLeft.GetComponent<Animation>().clip = OldUnderPlanLeft.GetComponent<Animation>().GetClip("UnderLeftOpen");
        OldUnderPlanLeft.GetComponent<Animation>().Play();

        OldUnderPlanRight.GetComponent<Animation>().clip = OldUnderPlanRight.GetComponent<Animation>().GetClip("UnderRightOpen");
        OldUnderPlanRight.GetComponent<Animation>().Play();
        GameObject.FindGameObjectWithTag("GameCamera").GetComponent<Animation>().Play();
        GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().InitTarGetBall();

        Invoke("DestroyLock", 1.5f);
        Invoke("DestroyOld", 1.5f + 0.8f);
        Invoke("ClosePassWay", 3f);
        Invoke("ResetCamera", 3.5f);
    }

    void DestroyLock()
    {
        if(OldLock)
         Destroy(OldLock);
    }

    void ClosePassWay()
    {
        GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("UpPassBg").GetComponent<Animation>().Play();
    }

    void DestroyOld()
    {
        GameObject tempGameSpart = GameObject.FindGameObjectWithTag("CanvasGameOld").transform.Find("GameSpart").gameObject;
        GameObject tempGameSparts = GameObject.FindGameObjectWithTag("CanvasGame").transform.Find("GameSpart").gameObject;

        List<GameObject> tempList = new List<GameObject>();

        // Children are collected first because reparenting removes them from the old GameSpart,
        // which would shrink childCount and shift indices during the loop.
        for (int i = 0; i < tempGameSpart.transform.childCount; i++)
        {
            tempList.Add(tempGameSpart.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < tempList.Count; i++)
        {
            tempList[i].transform.SetParent(tempGameSparts.transform);
        }
        
       
        // The old canvases are destroyed only after their GameSpart children have moved, so those
        // children survive.
        Destroy(GameObject.FindGameObjectWithTag("CanvasBgOld").gameObject);
        Destroy(GameObject.FindGameObjectWithTag("CanvasGameOld").gameObject);
    }

    void ResetCamera()
    {
        GameObject.FindGameObjectWithTag("CanvasGame").transform.position = new Vector3(0, -5.99f, 65.45f);
        
        GameObject.FindGameObjectWithTag("CanvasBg").transform.position = new Vector3(0, -5.8f, 90f);
        GameObject.FindGameObjectWithTag("GameCamera").transform.position = new Vector3(0, -5.6f, 45.6f);

        // The grain overlay is added only once. Instantiated clones get a (Clone) suffix, so
        // renaming the clone to grain is what lets this check find it on the next reset.
        if (GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage").Find("grain") == null)
        {
            GameObject MaskEffect = GameObject.Instantiate(Resources.Load("NewSkin/grain")) as GameObject;
            MaskEffect.transform.SetParent(GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage"));
            // As the last sibling, the overlay draws above the other BgImage children in the UI.
            MaskEffect.transform.SetAsLastSibling();
            MaskEffect.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f,350f,0f);
            MaskEffect.transform.localScale = Vector3.one;
            MaskEffect.transform.localEulerAngles = Vector3.zero; 
            MaskEffect.gameObject.name = "grain";
            MaskEffect.GetComponent<Image>().SetNativeSize();
        }

        Invoke("FallComplete", 1f);
    }

    void FallComplete()
    {
        // This looks the controller up by name, unlike the tag lookups elsewhere, so an object
        // named ScriptsController must exist.
        GameObject.Find("ScriptsController").GetComponent<GameMediator>().OnVictoryComplete();
    }
}
