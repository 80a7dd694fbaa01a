/*
 * Drives one shop cell for either a ball skin or a background skin, depending on which data object
 * was set. Every method checks ballData first, so if both are set, bgdata is ignored. Clicks and
 * RestState compare against the current skin IDs held by the ShopUIMediator on the ShopUI child of
 * the CanvasUI-tagged object, which is looked up on every call. The selection border is shown or
 * hidden by scaling ShopSkinItemBg1 between borderScale and zero rather than deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
	/// <summary>
	/// Full border size; zero scale stands for a hidden border.
	/// </summary>
	private float borderScale = 1f;
	public BuyBgSkinData bgdata;
	public BuyBallSkinData ballData;
	// Use this for initialization
	void Start()
	{
		// Clicks work only after Start has run, because the Button is added and wired here.
		gameObject.AddComponent<Button>().onClick.AddListener(Onclick);
	}

	/// <summary>
	/// Setting one kind of data does not clear the other.
	/// </summary>
	public void SetBallData(BuyBallSkinData data)
	{
		ballData = data;
	}

	public void SetBgData(BuyBgSkinData data)
	{
		bgdata = data;
	}

	//重置状态，包括边框显示图片设置等
	public void RestState()
	{
		// A locked item only loses its border here; its lock and icon objects are left as they
		// are.
		if (ballData != null)
		{
			if (ballData.ifUnlock)
			{
				// Ball icons are loaded by the skin's ShowImage name from the Sprite/Sprite/
				// folder.
				string path = "Sprite/Sprite/" + ballData.SkinDef.ShowImage;

				gameObject.transform.Find("ShopSkinItemIcon").GetComponent<Image>().sprite = Util.GetSpritePrefabs(ballData.SkinDef.ShowImage, path);
				gameObject.transform.Find("ShopSkinItemLock").gameObject.SetActive(false);
				gameObject.transform.Find("ShopSkinItemIcon").gameObject.SetActive(true);
				// Only the skin currently selected in the mediator gets the full-size border.
				if (ballData.ID == GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("ShopUI").GetComponent<ShopUIMediator>().curBallSkinID)
				{
					gameObject.transform.Find("ShopSkinItemBg1").transform.localScale = new Vector3(borderScale, borderScale, borderScale);
				}
				else
				{
					gameObject.transform.Find("ShopSkinItemBg1").transform.localScale = Vector3.zero;
				}
			}
			else
			{
				gameObject.transform.Find("ShopSkinItemBg1").transform.localScale = Vector3.zero;
			}
		}
		else if (bgdata != null)
		{
			if (bgdata.ifUnlock)
			{
				string path = "MyImg/UI/ShopUI/ShopShowBg/" + bgdata.SkinDef.Image;
				gameObject.transform.Find("ShopSkinItemShowBg").transform.Find("ShowBackground").GetComponent<Image>().sprite = Util.GetSpritePrefabs(bgdata.SkinDef.Image, path);
				gameObject.transform.Find("ShopSkinItemLock").gameObject.SetActive(false);
				gameObject.transform.Find("ShopSkinItemShowBg").gameObject.SetActive(true);
				// Background items hide the ShopSkinItemBg2 frame and make sure the preview's own
				// Image is enabled.
				gameObject.transform.Find("ShopSkinItemBg2").gameObject.SetActive(false);
				gameObject.transform.Find("ShopSkinItemShowBg").gameObject.SetActive(true);
				gameObject.transform.Find("ShopSkinItemShowBg").GetComponent<Image>().enabled = true;
				if (bgdata.ID == GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("ShopUI").GetComponent<ShopUIMediator>().curBgSkinID)
				{
					gameObject.transform.Find("ShopSkinItemBg1").transform.localScale = new Vector3(borderScale, borderScale, borderScale);
				}
				else
				{
					gameObject.transform.Find("ShopSkinItemBg1").transform.localScale = Vector3.zero;
				}
			}
			else
			{
				gameObject.transform.Find("ShopSkinItemBg1").transform.localScale = Vector3.zero;
			}
		}

	}

	void Onclick()
	{
		Debug.Log("点击测试");
		if (ballData != null)
		{
			// Locked skins and the skin already chosen ignore clicks; otherwise this item's
			// GameObject is passed to the mediator.
			if (ballData.ifUnlock && ballData.ID != GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("ShopUI").GetComponent<ShopUIMediator>().curBallSkinID)
			{
				Debug.Log("选择的新的_球_皮肤ID" + ballData.ID);
				GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("ShopUI").GetComponent<ShopUIMediator>().ChoiceNewBallSkin(gameObject, true);
			}
		}
		else if (bgdata != null)
		{
			if (bgdata.ifUnlock && bgdata.ID != GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("ShopUI").GetComponent<ShopUIMediator>().curBgSkinID)
			{
				Debug.Log("选择的新的_背景_皮肤ID" + bgdata.ID);
				GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("ShopUI").GetComponent<ShopUIMediator>().ChoiceNewBgSkin(gameObject, true);
			}
		}
	}



	/// <summary>
	/// 处于解锁状态返回true,未解锁false
	/// </summary>
	/// <returns></returns>
	public bool GetLockInfo()
	{
		if (ballData != null)
		{
			return ballData.ifUnlock;
		}
		else
		{
			if (bgdata != null)
			{
				return bgdata.ifUnlock;
			}
			else
			{
				// With no data, the item counts as locked.
				return false;
			}
		}
	}

	/// <summary>
	/// 设置对应的解锁状态
	/// </summary>
	/// <param name="isLock"></param>
	public void SetLockInfo(bool isLock)
	{
		if (ballData != null)
		{
			// The argument is stored as it is, so true marks the skin unlocked, matching what
			// GetLockInfo returns.
			ballData.ifUnlock = isLock;
		}
		else
		{
			if (bgdata != null)
			{
				bgdata.ifUnlock = isLock;
			}
		}
	}

	/// <summary>
	/// 获取皮肤ID
	/// </summary>
	/// <returns></returns>
	public int GetInfoID()
	{
		if (ballData != null)
		{
			return ballData.ID;
		}
		else
		{
			if (bgdata != null)
			{
				return bgdata.ID;
			}
			else
			{
				// Fallback ID returned when no data has been set.
				return 1001;
			}
		}
	}

	/// <summary>
	/// 改变边框
	/// </summary>
	/// <param name="isBold"></param>
	public void ChangeBorder(bool isBold)
	{
		float changescale = borderScale;
		if (isBold)
		{
			changescale = borderScale;
		}
		else
		{
			// False hides the border by scaling it to zero.
			changescale = 0f;
		}
		gameObject.transform.Find("ShopSkinItemBg1").transform.localScale = new Vector3(changescale, changescale, changescale);
	}

	/// <summary>
	/// 获取当前item的展示图片名字
	/// </summary>
	/// <returns></returns>
	public string GetShowImg()
	{
		if (ballData != null)
		{
			// Both kinds return SkinDef.Image, while RestState shows ball icons by ShowImage; with
			// no data the result is an empty string.
			return ballData.SkinDef.Image;
		}
		else
		{
			if (bgdata != null) return bgdata.SkinDef.Image;
		}
		return "";
	}
}
