/*
 * Drives the box-gift panel under this view's game object. Init looks up its parts by fixed child
 * paths and attaches buttons, and Box_SuccBackSingle fills and shows the panel from a box-opening
 * result. Clicks become string events on the injected dispatcher, which the mediator turns into
 * game-wide actions. Closing the panel restores the arena and, for players past a play-count gate,
 * requests the lottery welcome at most once per stored interval. A chain of delayed calls steps
 * through the countdown images before the close button appears.
 */
using com.bribevex.Common;
using DG.Tweening;
using Mmo;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NewMenuView : View
{
	/// <summary>
	/// Each event name equals its constant's name; the mediator subscribes by these constants, so
	/// both sides must use the same string.
	/// </summary>
	internal const string Event_OnClickBoxBtn = "Event_OnClickBoxBtn";
	internal const string Event_OnClickSuccConBoxOpenBtn = "Event_OnClickSuccConBoxOpenBtn";
	internal const string Event_OnClickTriangleBtn = "Event_OnClickTriangleBtn";
	internal const string Event_OnClickCanDoubleBoxIcon = "Event_OnClickCanDoubleBoxIcon";
	internal const string Event_OnClickDoubleBtn = "Event_OnClickDoubleBtn";
	internal const string Event_CheckLevelConAndBoxCon = "Event_CheckLevelConAndBoxCon";
	internal const string Event_SetReadyTakeRedGiftBtnOff = "Event_SetReadyTakeRedGiftBtnOff";
	internal const string Event_NewMSetArenaOn = "Event_NewMSetArenaOn";
	internal const string Event_SendRedLotteryWelcome = "Event_SendRedLotteryWelcome";
	
	public Canvas canvasUICanvas;
	public GameObject boxCon;
	GameObject closeToNextBtn;

	GameObject timeThreeImage;
	GameObject timeTwoImage;
	GameObject timeOneImage;
	GameObject closeBtn;

	GameObject curNewCoinText;
	GameObject allNewCoinText;

	GameObject TriangleBtn;
	GameObject DoubleBtn;

	GameObject adBg;

	[Inject] public IEventDispatcher dispatcher { get; set; }
	[Inject] public Model model { get; set; }

	/// <summary>
	/// Transform.Find returns null for a missing child, so a renamed node in any of these paths
	/// makes the following .gameObject throw. Every run also adds a fresh Button and listener, so
	/// running Init twice would stack a second Button on each object.
	/// </summary>
	internal void Init()
	{
		
		canvasUICanvas = gameObject.GetComponent<Canvas>();
		boxCon = gameObject.transform.Find("BoxGiftUI").gameObject;
		closeToNextBtn = boxCon.transform.Find("BoxGiftUICenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg")
			.Find("TimeShowCloseBtn").gameObject;
		closeToNextBtn.AddComponent<Button>().onClick.AddListener(OnlyCloseBoxCon);
		timeThreeImage = boxCon.transform.Find("BoxGiftUICenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg")
			.Find("TimeShowThreeBtn").gameObject;
		timeTwoImage = boxCon.transform.Find("BoxGiftUICenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg")
			.Find("TimeShowTwoBtn").gameObject;
		timeOneImage = boxCon.transform.Find("BoxGiftUICenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg")
			.Find("TimeShowOneBtn").gameObject;
		closeBtn = boxCon.transform.Find("BoxGiftUICenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg")
			.Find("CloseBtn").gameObject;
		closeBtn.AddComponent<Button>().onClick.AddListener(OnlyCloseBoxCon);
		curNewCoinText = boxCon.transform.Find("BoxGiftUICenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg")
			.Find("BoxLeftShowCon").Find("ShowText").gameObject;
		allNewCoinText = boxCon.transform.Find("BoxGiftUICenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg")
			.Find("BoxLeftShowCon").Find("ShowAnotherText").gameObject;
		TriangleBtn = boxCon.transform.Find("BoxGiftUICenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg")
			.Find("TriangleBtn").gameObject;
		TriangleBtn.AddComponent<Button>().onClick.AddListener(OnClickTriangleBtn);
		DoubleBtn = boxCon.transform.Find("BoxGiftUICenter").Find("UpCon").Find("NewBoxCon").Find("NewBoxBg")
			.Find("DoubleBtn").gameObject;
		DoubleBtn.AddComponent<Button>().onClick.AddListener(OnClickDoubleBtn);
		adBg = boxCon.transform.Find("BoxGiftUICenter").Find("DownCon").Find("ADCon").Find("bg")
			.Find("adBg").gameObject;
	}

	void OnClickBoxBtn()
	{
		dispatcher.Dispatch(Event_OnClickBoxBtn);
	}
	
	void OnClickSuccConBoxOpenBtn()
	{
		OnClickSuccConBoxOpenBtn_adBack();
	}

	void OnClickSuccConBoxOpenBtn_adBack()
	{
		dispatcher.Dispatch(Event_OnClickSuccConBoxOpenBtn);
	}

	internal void Box_SuccBackSingle(ScBall_openBall payload)
	{
		View levelUIView;
		model.UI_View_Dic.TryGetValue(UIName.LevleUPUI, out levelUIView);
		// Hides the level-up view before the box panel shows, so the two panels do not stay up
		// together.
		if (levelUIView && levelUIView.gameObject.activeSelf)
		{
			levelUIView.ShowVisible(false);
		}
		boxCon.SetActive(true);
		// The mediator handles this by setting the arena scale to 0 and, if the level-up view is
		// still active, hiding the box container again.
		dispatcher.Dispatch(Event_CheckLevelConAndBoxCon);
		dispatcher.Dispatch(Event_SetReadyTakeRedGiftBtnOff);
		Canvas canvas = GameObject.FindGameObjectWithTag("CanvasUI").GetComponent<Canvas>();
		var setRect = GuiUtils.GetRectInCanvas(adBg.GetComponent<RectTransform>(), canvas, Camera.main,
			GuiUtils.SpaceType.AndroidScreen);
		// Resets the panel so only the close-to-next button and the triangle button are visible,
		// clearing any countdown left by the delayed chain.
		closeToNextBtn.SetActive(true);
		timeThreeImage.SetActive(false);
		timeTwoImage.SetActive(false);
		timeOneImage.SetActive(false);
		closeBtn.SetActive(false);
		DoubleBtn.SetActive(false);
		TriangleBtn.SetActive(true);
		// Amount and wallet balance are written as plain strings with fixed label text around
		// them.
		curNewCoinText.GetComponent<Text>().text = payload.redPacketAmount + "元";
		allNewCoinText.GetComponent<Text>().text = "当前余额:"+payload.wallet.balance+"元";
	}

	void OnClickToNextLevel()
	{
	}

	void OnClickTriangleBtn()
	{
		dispatcher.Dispatch(Event_OnClickTriangleBtn);
	}

	void OnClickDoubleBtn()
	{
		OnClickDoubleBtn_adBack();
	}

	void OnClickDoubleBtn_adBack()
	{
		dispatcher.Dispatch(Event_OnClickDoubleBtn);
	}

	void OnClickCanDoubleBoxIcon()
	{
		dispatcher.Dispatch(Event_OnClickCanDoubleBoxIcon);
	}
	
	/// <summary>
	/// Countdown chain: each step swaps one image and schedules the next by name one second later,
	/// so the close button appears two seconds after TimeTow runs.
	/// </summary>
	void TimeTow()
	{
		timeThreeImage.SetActive(false);
		timeTwoImage.SetActive(true);
		Invoke("TimeOne", 1);
	}

	void TimeOne()
	{
		timeTwoImage.SetActive(false);
		timeOneImage.SetActive(true);
		Invoke("TimeClose", 1);
	}

	void TimeClose()
	{
		timeOneImage.SetActive(false);
		closeBtn.SetActive(true);
	}

	/// <summary>
	/// Shared by the close-to-next and close buttons; it hides the panel and restores the arena
	/// scale to 1 through the mediator.
	/// </summary>
	void OnlyCloseBoxCon()
	{
		boxCon.SetActive(false);
		dispatcher.Dispatch(Event_NewMSetArenaOn);
		if (Player.getTimes >= 2)
		{
			// PlayerPrefs.GetInt returns 0 when the key is absent, so the first check passes for
			// any timestamp above 86400.
			var lastCheckTime = PlayerPrefs.GetInt("LastRedTime");
			int timestamp = StringUtils.GetTimeStamp();
			// Example: with a stored 1000 and a current 87401, the difference is 86401, so the
			// welcome is requested and 87401 is stored. A difference of exactly 86400 does not
			// pass.
			if (timestamp - lastCheckTime > 86400)
			{
				dispatcher.Dispatch(Event_SendRedLotteryWelcome);
				PlayerPrefs.SetInt("LastRedTime",timestamp);
			}
		}
	}
	
	/// <summary>
	/// Called through the tower signal that the mediator subscribes in OnRegister.
	/// </summary>
	public void SetcanvasUICanvasCamera(Camera camera)
	{
		canvasUICanvas.worldCamera = camera;
	}
}
