/*
 * Runs a Unity ball-drop merge game on top of a "GameSpart" tagged object. Each child of that
 * object is a wrapper holding a "Ball_Gem_0" child, which carries the Ball, Rigidbody, colliders
 * and renderers. A new unfired ball is spawned at the top, dragged sideways with the mouse and
 * fired under gravity on release. Merges reported back through UpdateMaxBall and UpdateCurScore
 * drive score, experience, combo notices and mission advance. The fired balls are written into the
 * model as a string and rebuilt on register. Delayed steps are scheduled with Invoke by method
 * name, so those method names must not change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.pool.api;
using strange.extensions.pool.impl;
using System;
using System.Runtime.InteropServices;
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.Game;
using com.bribevex.ChannelSDK;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.Context.UI;
using DG.Tweening;

public class GameMediator : EventMediator
{
    [Inject]
    public GameView view { get; set; }

    [Inject]
    public Model model { get; set; }

    [Inject]
    public GameOptions GameOptions { get; set; }

    /// <summary>
    /// Ball prefab, loaded by whichever of Start or LoadBalls runs first; CreatBall and
    /// CreatSaveBall instantiate it.
    /// </summary>
    private GameObject _prefab;
    /// <summary>
    /// World point captured at mouse press and not updated while dragging, so MoveBall applies the
    /// whole offset from the press point on every frame, much like a joystick.
    /// </summary>
    private Vector3 lastMousePosition = Vector3.zero;
    /// <summary>
    /// True only when the press started outside UI; it gates MoveBall and firing on release.
    /// </summary>
    private bool isMouseDown = false;

    private MissionDef missionDef;

    /// <summary>
    /// Rigidbody of the current unfired ball's "Ball_Gem_0" child; creatBall is its wrapper.
    /// </summary>
    private Rigidbody creatRbody;
    private GameObject creatBall;
    private string curBallSkin;
    private Mesh curMesh;
    /// <summary>
    /// Mesh of the skin definition with id 1001; CreatBall gives it to every buffed ball.
    /// </summary>
    private Mesh buffBallMesh;
    /// <summary>
    /// Wrapper of the ball that reached the goal power; DestroyHeightestBall hands it to the view
    /// and ClearAllBall spares it.
    /// </summary>
    public GameObject maxBallObj;
    /// <summary>
    /// Cleared while a mission clearance plays, which blocks firing and the aim line until
    /// OnVictoryComplete sets it again.
    /// </summary>
    public bool isCanVictoryFall = true;

    private Transform ballLine;

    /// <summary>
    /// batterNum counts merges that arrive while a CheckBatter is still pending; the static
    /// batterCount counts every merge in the same window.
    /// </summary>
    public int batterNum = 0;
    public static int batterCount = 0;
    /// <summary>
    /// Number of combo windows with batterNum of at least one; only OnClearBatterNum resets it.
    /// </summary>
    private int totalbatterNum;
    /// <summary>
    /// Spawn counter; CreatBall wraps it to zero when it reaches game option 1407, and level up,
    /// goal reach or the Clear_CreatBallNum event also zero it.
    /// </summary>
    private int creatBallNum;
    /// <summary>
    /// Set from goal reach until OnVictoryComplete, so the mission advances once per clearance even
    /// if more goal merges arrive.
    /// </summary>
    private bool isPlayClearance;
    public bool isMaxLevelToFirst;
    /// <summary>
    /// Turned off during clearance so routine saves cannot overwrite the snapshot taken when the
    /// goal was reached.
    /// </summary>
    bool isCanSaveBallsPos = true;

    /// <summary>
    /// Timestamp from StringUtils.GetTimeStamp taken when focus is lost.
    /// </summary>
    private int forcusTime;
    //默认红包当前状态的冷却时间是10s
    float RedGiftState_RemoveBall_CD = 0;
    float RedGiftState_RemoveBall_CD_Time = 10;

    /// <summary>
    /// While set, OnBatter holds back; Update clears it after ShowWaitTimeLimit seconds.
    /// </summary>
    bool isSendRequestWaiting;
    float timeCheck;
	
    /// <summary>
    /// The order matters: InitTarGetBall sets missionDef and curMesh, and LoadBalls and
    /// CheckNowAllBalls both read them, so ball restoring must come after it.
    /// </summary>
    public override void OnRegister()
    {
        ReplaceBgSkin();
        view.Init();
        view.InitBallData();

        // Dispatcher events and tower signals are both registered; two restart routes exist:
        // "MainGame_Reset" opens the ReStart UI, while the signal and "OverUI_RestGame" reset the
        // board directly.
        dispatcher.AddListener("MainGame_GameStart", GameStartEnter);
        dispatcher.AddListener("MainGame_Reset", GameOnReset);
        dispatcher.AddListener("Menu_ClickBombBtn", OnUseBomb);
        dispatcher.AddListener("Menu_ClickRandomBallBtn", OnUseRandomBall);
        dispatcher.AddListener("MainGame_ChangeBallSkin", ChangeBallSkin);
        dispatcher.AddListener("MainGame_ReplaceBgSkin", ReplaceBgSkin);

		TowerSignalManager.Instance.ViewSignalManager.RestartResetGameSignal.AddListener(OnGameReset);
		TowerSignalManager.Instance.ViewSignalManager.ContinueGameSignal.AddListener(GameOnContinue);
		TowerSignalManager.Instance.ViewSignalManager.RefreshMainViewMissionSignal.AddListener(RefreshMission);

        dispatcher.AddListener("OverUI_RestGame", OnGameReset);
        dispatcher.AddListener("OverUI_ContinueGame", GameOnContinue);

        dispatcher.AddListener("GlobalChangeGlobalLight", ChangeGlobalLight);
		dispatcher.AddListener("Clear_CreatBallNum", OnClearCreatBallNum);
		dispatcher.AddListener("MainGame_ClearBatterNum", OnClearBatterNum);
		dispatcher.AddListener("Menu_WaitTakeRedGiftWaitTime", SetWaitTakeRedGiftRequset_CD_ON);

        // int.Parse throws if any of these option strings is not an integer, which would stop the
        // rest of registration.
        GetBatterCheckIndex();
        ScaleAdaptationList();
        InitTarGetBall();
        LoadBalls();
        CheckNowAllBalls();
    }

    int goodBatterCheckIndex;
    int coolBatterCheckIndex;
    int sixBatterCheckIndex;
    int excellentBatterCheckIndex;

    /// <summary>
    /// Reads the four combo thresholds that BatterEffectCheck compares against batterCount,
    /// checking the highest first.
    /// </summary>
    void GetBatterCheckIndex()
    {
        goodBatterCheckIndex = int.Parse(GameDefManager.INSTANCE.GetGameOptionString(6001));
        coolBatterCheckIndex = int.Parse(GameDefManager.INSTANCE.GetGameOptionString(6002));
        sixBatterCheckIndex = int.Parse(GameDefManager.INSTANCE.GetGameOptionString(6003));
        excellentBatterCheckIndex = int.Parse(GameDefManager.INSTANCE.GetGameOptionString(6004));
    }

    private void RefreshMission()
    {
		// Shows the current mission number in the "Mission/Text" label; it reads the static
		// Model.instance rather than the injected model.
		GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("Mission").Find("Text").GetComponent<com.bribevex.SDK.UI.LinkImageText>().text = string.Format("第{0}关",Model.instance.GetMission(""));
    }

    public void InitTarGetBall()
    {
        // missionDef must be set before any ball is created, because ball size ratios and goal
        // checks all come from it.
        missionDef = GameDefManager.INSTANCE.GetMissionDef(model.GetMission(""));
        model.SetTargetPow(missionDef.GoalBallId, "");
        PlayerLevelDef playerLevel = GameDefManager.INSTANCE.GetPlayerLevelDef(model.GetLevel(""));
        model.curLevelMaxExp = playerLevel.LevelUpExp;
        view.InitTarGetBall(model.GetTargetPow(""));

        // The skin name builds the resource path "Mesh/Mesh/<name>" that Util.GetGameBallMesh
        // loads from.
        curBallSkin = model.curBallSkinName;
        string path = "Mesh/Mesh/" + curBallSkin;
        curMesh = Util.GetGameBallMesh(curBallSkin, path);
        SkinDef skinDef = GameDefManager.INSTANCE.GetSkinDefById(1001);
        string skinPath = "Mesh/Mesh/" + skinDef.Image;
        buffBallMesh = Util.GetGameBallMesh(skinDef.Image, skinPath);

        ballLine = GameObject.FindGameObjectWithTag("CanvasGame").transform.Find("BallLine");
        // The aim line may be missing here; MoveBall looks it up again if it is still null.
        if (ballLine)
        {
            ballLine.GetComponent<BallLineDg>().ShowPoint(false);
        }
    }

    /// <summary>
    /// Handles a snapshot saved while the goal ball was dropping: restored balls are capped below
    /// the goal power, so the first ball one step below the goal (power 10 for goal 11) is handed
    /// to the view for the highest-ball sequence. Otherwise only the key icon is refreshed.
    /// </summary>
    void CheckNowAllBalls()
    {
        Debug.Log("进来了");
        if (model.GetIsDroping(""))
        {
            for (int i = 0; i < GameObject.FindGameObjectWithTag("GameSpart").transform.childCount; i++)
            {
                Transform ballObj = GameObject.FindGameObjectWithTag("GameSpart").transform.GetChild(i);
                if (ballObj.Find("Ball_Gem_0").GetComponent<Ball>().powerNum + 1 == missionDef.GoalBallId)
                {
                    Debug.Log("进来了2");
                    view.DestroyHightestBall(ballObj.gameObject, ballObj.Find("Ball_Gem_0").GetComponent<Ball>().powerNum);
                    return;
                }
            }
        }
        else
        {
            CheckIsShowKeyBoxIcon();
        }
    }


    void GameStartEnter()
    {
        Debug.Log("游戏开始");

    }

    /// <summary>
    /// Only opens the ReStart UI; with isGameOverToOverUI false, that UI can tell a chosen restart
    /// apart from OnGameOver.
    /// </summary>
    void GameOnReset(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
    {
        model.isGameOverToOverUI = false;
        UISignalManager.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.ReStart, });
    }

    /// <summary>
    /// Resets key box count, mission, target, experience and score, empties the board and the saved
    /// snapshot, then spawns a fresh ball.
    /// </summary>
    void OnGameReset()
    {
        model.SetKeyBoxLevelNumCounte(0, "");

        //@attention-必须重置当前关数，否则关闭app再次打开后就会出问题
        model.SetMission(1, "");

        missionDef = GameDefManager.INSTANCE.GetMissionDef(model.GetMission(""));
        model.SetTargetPow(missionDef.GoalBallId, "");

        model.SetCurExp(0, "");
        model.SetScore(0, "");
        dispatcher.Dispatch("Menu_UpdateCurScore", model.GetScore(""));

        //删除场景内的所有球
        GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
        // Unity's Destroy takes effect at the end of the frame, so childCount stays the same
        // during this loop and every index stays valid.
        for (int i = 0; i < sparObj.transform.childCount; i++)
        {
            Destroy(sparObj.transform.GetChild(i).gameObject);
        }
        // An empty snapshot makes LoadBalls restore nothing, because splitting "" yields one empty
        // entry and that entry is skipped.
        model.SetCurBallsInfo("", "");

        view.InitTarGetBall(model.GetTargetPow(""));
        CreatBall();
    }

    /// <summary>
    /// Collects fired balls at or below the mission's maximum spawn power and removes them one by
    /// one through PlayDieHandler.
    /// </summary>
    void GameOnContinue()
    {
        dieBallList = new List<Ball>();
        GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
        for (int i = 0; i < sparObj.transform.childCount; i++)
        {
            Ball b = sparObj.transform.GetChild(i).transform.Find("Ball_Gem_0").GetComponent<Ball>();
            if (b.isFire && b.powerNum <= missionDef.GetMaxCreatBall())
            {
                dieBallList.Add(b);
            }
        }
        PlayDieHandler();
    }

    List<Ball> dieBallList;

    /// <summary>
    /// Kills the head of the list and calls itself again by name 0.2 s later; five balls finish 0.8
    /// s after the first.
    /// </summary>
    void PlayDieHandler()
    {
        if (dieBallList.Count > 0)
        {
            dieBallList[0].DieHandler();
            dieBallList.RemoveAt(0);
            Invoke("PlayDieHandler", 0.2f);
        }
    }

    /// <summary>
    /// Invoked by name from UpdateCurScore 0.5 s after a goal merge; it also adds one to the key
    /// box counter.
    /// </summary>
    private void DestroyHeightestBall()
    {
        model.AddKeyBoxLevelNumCount(1, "");
        view.DestroyHightestBall(maxBallObj, -1);
    }

    private void ScaleAdaptationList()
    {
        //左邊缩放
        view.ScaleAdaptationList();
        view.ScaleAdaptationHeightList();

        view.ScaleAdaptationList_x();
        view.ScaleAdaptationList_H();

        Debug.Log("测试缩放111111111");
    }

    /// <summary>
    /// Hides the menu tips and spawns the first ball; _prefab is loaded here only if LoadBalls has
    /// not already loaded it.
    /// </summary>
    void Start()
    {
        if (_prefab == null)
        {
            _prefab = Util.GetObjPrefabs("Ball", "MyPrefabs/Ball/Ball");
        }
        dispatcher.Dispatch("UIController_MenuTipsUIShow", false);
        CreatBall();
    }

    private void Update()
    {
        // Release is handled before hold and press in the same frame. It fires only when the press
        // began outside UI, no clearance is playing and the tower model allows firing.
        if (Input.GetMouseButtonUp(0))
        {
            if (isMouseDown && isCanVictoryFall && TowerModel.Instance.isCanStartFire)
            {
                dispatcher.Dispatch("UIController_MenuTipsUIShow", false);
                StartFire();
            }
            isMouseDown = false;
            if (ballLine)
            {
                ballLine.GetComponent<BallLineDg>().ShowPoint(false);
            }
        }

        if (isMouseDown)
        {
            dispatcher.Dispatch("UIController_MenuTipsUIShow", false);
            MoveBall();
        }

        if (Input.GetMouseButtonDown(0))
        {

            // The press point is recorded even over UI, but dragging starts only when UICheck
            // reports no UI under the pointer.
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (!ScreenManager.Instance.UICheck())
            {
                isMouseDown = true;
                if(model.isShowMenuTipsUI)
                {
                    model.isShowMenuTipsUI = false;
                    dispatcher.Dispatch("UIController_MenuTipsUIShow", false);
                }
            }
        }
        // 当前等待请求的
        if (isSendRequestWaiting)
        {
            // Counts down the red gift wait that SetWaitTakeRedGiftRequset_CD_ON starts.
            timeCheck += Time.deltaTime;
            if (timeCheck >= GameSignalManager.getInstance().ShowWaitTimeLimit)
            {
                timeCheck = 0;
                isSendRequestWaiting = false;
            }
        }
    }
    void SetWaitTakeRedGiftRequset_CD_ON()
    {
        isSendRequestWaiting = true;
        timeCheck = 0;
    }
    /// <summary>
    /// colorNum is a 1-based power, so power 1 uses ballColors[0].
    /// </summary>
    public void SetBallLineColor(int colorNum)
    {
        if (ballLine)
        {
            ballLine.GetComponent<BallLineDg>().SetColor(view.ballColors[colorNum - 1]);
        }
    }

    /// <summary>
    /// Moves the unfired ball horizontally by the drag offset times BallMoveCoefficient, clamps it
    /// to ±1.9, and keeps the aim line on the same x. Example: x 1.5, offset 0.4 and coefficient 2
    /// give 2.3, which is clamped to 1.9.
    /// </summary>
    public void MoveBall()
    {
        Vector3 moveMent = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
        // Zeroing y keeps vertical drags from moving the ball.
        moveMent.y = 0;
        if (ballLine == null)
        {
            ballLine = GameObject.FindGameObjectWithTag("CanvasGame").transform.Find("BallLine");
            ballLine.GetComponent<BallLineDg>().ShowPoint(false);
        }
        if (creatBall && creatRbody)
        {
            Vector3 creatBallPos = creatBall.transform.position + moveMent * (float)GameOptions.BallMoveCoefficient;
            // A fired ball no longer follows the pointer.
            if (!creatBall.transform.Find("Ball_Gem_0").GetComponent<Ball>().isFire)
            {
                if (creatBallPos.x < -1.9f) { creatBallPos.x = -1.9f; }
                else if (creatBallPos.x > 1.9f) { creatBallPos.x = 1.9f; }
                creatRbody.MovePosition(creatBallPos);
                if (isCanVictoryFall)
                {
                    ballLine.GetComponent<BallLineDg>().ShowPoint(true);
                    if (ballLine.GetComponent<BallLineDg>() != null)
                        ballLine.GetComponent<BallLineDg>().StartPlay();
                }

                Vector3 ballLinePos = new Vector3(creatBallPos.x, ballLine.position.y, ballLine.position.z);
                ballLine.position = ballLinePos;
            }
        }
    }

    /// <summary>
    /// On the first valid release it turns on physics: it wakes the body, enables gravity, makes
    /// both colliders solid and hides the trail. A buffed ball uses up one bomb or fuse item at
    /// this point rather than when it is spawned.
    /// </summary>
    public void StartFire()
    {
        if (creatRbody && creatBall)
        {
            Transform target = creatBall.transform.Find("Ball_Gem_0");
            Ball ball = target.GetComponent<Ball>();
            if (!ball.isFire && ball.isCanFire)
            {
                ball.isFire = true;
                creatRbody.WakeUp();
                creatRbody.useGravity = true;
                target.GetComponent<MeshCollider>().isTrigger = false;
                target.GetComponent<SphereCollider>().isTrigger = false;

                ball.hideTrail();

                if (ball.buffType == BuffTypeEnum.weightBuffType)
                {
                    model.AddPropBall_Bomb(-1, "");
                    dispatcher.Dispatch("Menu_ResetBombData");
					MessageManager.Instance.SendUseBomb();
                }
                else if (ball.buffType == BuffTypeEnum.randomBuffType)
                {
                    model.AddPropBall_Fuse(-1, "");
                    dispatcher.Dispatch("Menu_ResetRandomBallData");
					MessageManager.Instance.SendUseBomb();
                }
            }
            // Rescheduling cancels any pending call first, so only one spawn check is waiting, 2 s
            // after the latest fire.
            if (IsInvoking("CheckCreatBall"))
            {
                CancelInvoke("CheckCreatBall");
            }
            Invoke("CheckCreatBall", 2.0f);
        }
    }

    /// <summary>
    /// Runs the game-over check first, then debounces FireBallCallBack so several completions
    /// within 0.1 s lead to a single spawn and save.
    /// </summary>
    public void FireBallComplete()
    {
        if (IsGameOver())
        {
            OnGameOver();
        }

        if (IsInvoking("FireBallCallBack"))
        {
            CancelInvoke("FireBallCallBack");
        }
        Invoke("FireBallCallBack", 0.1f);
    }

    /// <summary>
    /// The spawn happens only if no unfired ball remains. CheckCreatBall uses the same guard, so
    /// whichever runs second finds the new ball and does nothing.
    /// </summary>
    void FireBallCallBack()
    {
        if (ISCreatBall())
        {
            CreatBall();
        }
        if (isCanSaveBallsPos)
        {
            SaveCurBalls();
        }
    }

    bool firstForcus;
    public static bool isPlayingAddOut;
    /// <summary>
    /// On focus loss it stores the timestamp and pauses the tower countdown; on regain it resumes
    /// the countdown. A return more than 10 timestamp units later, with no add-out playing, only
    /// clears firstForcus; any other return clears isPlayingAddOut.
    /// </summary>
    private void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            int curForcusTime = StringUtils.GetTimeStamp();
            Debug.Log("获得焦点 " + curForcusTime);
            TowerModel.Instance.isWorkTimeCountDown = true;
            if (firstForcus && curForcusTime - forcusTime > 10 && !isPlayingAddOut)
            {
                firstForcus = false;
                return;
            }
			isPlayingAddOut = false;
		}
		else
        {
			firstForcus = true;
			forcusTime = StringUtils.GetTimeStamp();
			Debug.Log("失去焦点 " + forcusTime);
			TowerModel.Instance.isWorkTimeCountDown = false;
		}
    }

    private void BackGameAdCall()
    {
        UnityEngine.Debug.LogError("防止下次失去焦点后顯示廣告--- 同时播放插屏广告");
    }

    /// <summary>
    /// 生成小球
    /// </summary>
    /// <param name="buffType">buff类型</param>
    public void CreatBall(int buffType = 0)
    {
        ClearCreatBall();
        Vector3 creatpos = new Vector3(0, 330, 0);
        creatBall = Instantiate(_prefab, creatpos, Quaternion.identity);
        creatBall.transform.SetParent(GameObject.FindGameObjectWithTag("GameSpart").transform);
        creatBall.transform.localPosition = creatpos;
        creatBall.transform.localScale = new Vector3(1, 1, 1);

        Transform ballTransform = creatBall.transform.Find("Ball_Gem_0");
        creatRbody = ballTransform.GetComponent<Rigidbody>();

        int powNum = GameDefManager.INSTANCE.RandomMissionStartBall(model.GetMission(""));
        // UpdataBallPower also writes buffType and sets the scale and mass from the power's size
        // ratio; the buff branches below then override those values.
        Ball creatball = UpdataBallPower(creatBall, powNum, buffType);
        creatball.isFire = false;
        creatball.buffType = buffType;
        creatball.isDispatch = true;
        SetBallLineColor(powNum);  //设置该球的初始提示线颜色
        float scaleNum = missionDef.GetBallSizeRatio(powNum);
        ballTransform.localScale = new Vector3(scaleNum, scaleNum, scaleNum);
        ballTransform.GetComponent<Rigidbody>().mass = view.ballMass * scaleNum;
        ballTransform.GetComponent<Rigidbody>().useGravity = false;
        ballTransform.GetComponent<MeshCollider>().isTrigger = true;
        ballTransform.GetComponent<SphereCollider>().isTrigger = true;
        ballTransform.GetComponent<TrailRenderer>().enabled = true;
        ballTransform.GetComponent<TrailRenderer>().material.color = view.ballColors[powNum - 1];
        // The trail width is scaled relative to power 4: a ball of power 4 gets width 0.5, and a
        // ball twice that size gets 1.0.
        ballTransform.GetComponent<TrailRenderer>().startWidth = 0.5f * (scaleNum / missionDef.GetBallSizeRatio(4));


        if (buffType == BuffTypeEnum.noBuff)
        {
            BallSkinUpdate(ballTransform);
        }
        else
        {
            BallSkinUpdate(ballTransform, buffBallMesh);
        }

        // A bomb ball keeps half scale but has 5000 times the base mass, so it pushes others
        // aside; a random ball keeps base mass at half scale and hides its LightCon child.
        if (buffType == BuffTypeEnum.weightBuffType)
        {
            scaleNum = 1;
            ballTransform.GetComponent<Rigidbody>().mass = view.ballMass * 5000;
            ballTransform.localScale = new Vector3(scaleNum, scaleNum, scaleNum) * 0.5f;
            //目前这个Material球是只有两个部分
            ballTransform.GetComponent<MeshRenderer>().materials[1].mainTexture = Resources.Load("NewSkin/item/newBomb", typeof(Texture)) as Texture;
            StartRandomRotate(creatBall);
        }
        else if (buffType == BuffTypeEnum.randomBuffType)
        {
            scaleNum = 1;
            ballTransform.GetComponent<Rigidbody>().mass = view.ballMass * scaleNum;
            ballTransform.localScale = new Vector3(scaleNum, scaleNum, scaleNum) * 0.5f;

            creatBall.transform.Find("Ball_Gem_0").Find("LightCon").gameObject.SetActive(false);
            StartRandomRotate(creatBall);
        }

        // Sleeping stops gravity and contacts from moving the ball before it is fired.
        ballTransform.GetComponent<Rigidbody>().Sleep();
        creatBallNum++;
        // Example: with option 1407 equal to 5, the fifth spawn resets the count to 0.
        if (creatBallNum >= GameDefManager.INSTANCE.GetGameOptionInt(1407))
        {
            creatBallNum = 0;
        }
    }
    /// <summary>
    /// Scheduled 2 s after a fire so that a new ball still appears if the debounced
    /// FireBallCallBack has not spawned one.
    /// </summary>
    void CheckCreatBall()
    {
        if (ISCreatBall())
        {
            CreatBall();
        }
    }

    void OnClearCreatBallNum()
    {
        creatBallNum = 0;
    }
    /// <summary>
    /// 清除所有未发射的小球
    /// </summary>
    void ClearCreatBall()
    {
        GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
        for (int i = 0; i < sparObj.transform.childCount; i++)
        {
            Transform ballObj = sparObj.transform.GetChild(i);
            Transform ball = ballObj.transform.Find("Ball_Gem_0");
            if (ball)
            {
                Ball b = ball.GetComponent<Ball>();
                if (b && !b.isFire)
                {
                    Destroy(ballObj.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// 当前是否可以创建小球
    /// </summary>
    /// <returns></returns>
    bool ISCreatBall()
    {
        bool reback = true;
        GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
        for (int i = 0; i < sparObj.transform.childCount; i++)
        {
            Transform ballObj = sparObj.transform.GetChild(i);
            Transform ball = ballObj.transform.Find("Ball_Gem_0");
            if (ball)
            {
                Ball b = ball.GetComponent<Ball>();
                if (b && !b.isFire)
                {
                    reback = false;
                    break;
                }
            }
        }
        return reback;
    }

    /// <summary>
    /// A missing ball definition gives zero score and zero experience. Reaching one step below the
    /// goal power (power 10 for goal 11) or more schedules DestroyHeightestBall and flies the key
    /// icon.
    /// </summary>
    public void UpdateCurScore(int powerNum)
    {
        BallDef ballDef = GameDefManager.INSTANCE.GetBallDef(powerNum);
        int score = 0;
        int addExp = 0;
        if (ballDef != null)
        {
            score = ballDef.RewardScore;
            addExp = ballDef.RewardExp;
        }
        UpdateCurExp(addExp);
        if (powerNum + 1 >= missionDef.GoalBallId)
        {
            Invoke("DestroyHeightestBall", 0.5f);
            dispatcher.Dispatch("Menu_FlyKeyBoxIcon");
        }

        if (Model.instance != null)
        {
            model.AddScore(score, "");
            dispatcher.Dispatch("Menu_UpdateCurScore", model.GetScore(""));
            // The best score is raised only when the current score is strictly higher.
            if (model.GetScore("") > model.GetHighestScore(""))
            {
                model.SetHighestScore(model.GetScore(""), "");
                dispatcher.Dispatch("Menu_UpdateBestScore", model.GetHighestScore(""));
            }
        }
    }

    /// <summary>
    /// 游戏中最高球有变化
    /// </summary>
    /// <param name="ballObj"></param>
    public void UpdateMaxBall(GameObject ballObj)
    {
        int powNum = ballObj.transform.Find("Ball_Gem_0").GetComponent<Ball>().powerNum;
        UpdataBallPower(ballObj, powNum, BuffTypeEnum.noBuff, true);

        //连击
        if (IsInvoking("CheckBatter"))
        {
            CancelInvoke("CheckBatter");
            batterNum++;
        }
        batterCount++;
        Invoke("CheckBatter", 1.1f);

        // At the goal, the board is saved with the dropping flag and further saves stop. The
        // mission advances once, wrapping to 1 after the last mission, and DestroyMinBall then
        // uses the new mission's minimum.
        if (powNum >= missionDef.GoalBallId)
        {
            SaveCurBalls(true);
            isCanSaveBallsPos = false;
            maxBallObj = ballObj;
            creatBallNum = 0;
            if (!isPlayClearance)
            {
                isCanVictoryFall = false;
                if (model.GetMission("") >= GameDefManager.INSTANCE.GetAllMissionDefList().Count)
                {
                    model.SetMission(1, "");

                    //@Attention-必须重置当前关数，否则关闭app再次打开后就会出问题
                    SaveCurBalls();
                    model.SetCurExp(0, "");
                    model.SetScore(0, "");

                    isMaxLevelToFirst = true;
                }
                else
                {
                    model.AddMission(1, "");
                    isMaxLevelToFirst = false;

                    MessageManager.Instance.SendLevelUp();
                }
                missionDef = GameDefManager.INSTANCE.GetMissionDef(model.GetMission(""));
                model.SetTargetPow(missionDef.GoalBallId, "");
            }
            isPlayClearance = true;
            DestroyMinBall();
        }
    }

    /// <summary>
    /// 算經驗值
    /// </summary>
    /// <param name="addExp"></param>
    public void UpdateCurExp(float addExp)
    {
        if (Model.instance != null)
        {
            model.AddCurExp(addExp, "");
            if (model.GetCurExp("") > model.curLevelMaxExp)
            {
                model.SetCurExp(0, "");
                model.AddLevel(1, "");
                dispatcher.Dispatch("Menu_UpdateLevelShow", model.GetLevel(""));
				TowerSignalManager.Instance.ViewSignalManager.LevelRefreshSignal.Dispatch(model.GetLevel(""));
                LevelUp();
            }
        }
    }

    /// <summary>
    /// Restarts the red gift cooldown and loads the next cap; if the new level has no definition,
    /// the level 1 definition supplies the cap.
    /// </summary>
    private void LevelUp()
    {
        RedGiftState_RemoveBall_CD = Time.time;

        PlayerLevelDef playerLevel = GameDefManager.INSTANCE.GetPlayerLevelDef(model.GetLevel(""));
        if (playerLevel == null)
        {
            playerLevel = GameDefManager.INSTANCE.GetPlayerLevelDef(1);
        }
        model.curLevelMaxExp = playerLevel.LevelUpExp;
        creatBallNum = 0;
    }

    /// <summary>
    /// Writes one entry per fired ball as "wrapperX:wrapperY:wrapperZ:power:childX:childY:childZ;".
    /// For example, a wrapper at (0.5,2,0) holding a power 3 ball at local (0.1,-0.2,0) becomes
    /// "0.5:2:0:3:0.1:-0.2:0;". Unfired balls are left out.
    /// </summary>
    public void SaveCurBalls(bool isDroping = false)
    {
        if (isDroping)
        {
            model.SetIsDroping(true, "");
            Debug.Log("存了掉落中");
        }
        else
        {
            model.SetIsDroping(false, "");
            Debug.Log("清掉掉落中");
        }

        string ballsInfo = "";
        GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
        for (int i = 0; i < sparObj.transform.childCount; i++)
        {
            Transform ballObj = sparObj.transform.GetChild(i);
            Transform ball = ballObj.transform.Find("Ball_Gem_0");
            if (ball)
            {
                Ball b = ball.GetComponent<Ball>();
                if (b && b.isFire)
                {
                    ballsInfo += ballObj.localPosition.x + ":" + ballObj.localPosition.y + ":" + ballObj.localPosition.z + ":";
                    ballsInfo += ball.GetComponent<Ball>().powerNum + ":";
                    ballsInfo += ball.localPosition.x + ":" + ball.localPosition.y + ":" + ball.localPosition.z;
                    if (i < sparObj.transform.childCount)
                    {
                        ballsInfo += ";";
                    }
                }
            }
        }
        model.SetCurBallsInfo(ballsInfo, "");
    }

    /// <summary>
    /// Splits the snapshot on ";" and then ":". The trailing ";" leaves an empty last entry, which
    /// is skipped. RestBallState wakes everything 0.5 s after rebuilding.
    /// </summary>
    public void LoadBalls()
    {
        string strBallInfo = model.GetCurBallsInfo("");
        string[] arrStr = strBallInfo.Split(';');
        Debug.Log("LoadBalls  " + strBallInfo);
        if (_prefab == null)
        {
            _prefab = Util.GetObjPrefabs("Ball", "MyPrefabs/Ball/Ball");
        }
        foreach (string str in arrStr)
        {
            if (str != "")
            {
                string[] arrInfo = str.Split(':');
                Vector3 p = new Vector3(0, 0, 0);
                // Built only for the log line below.
                string s = arrInfo[0] + " " + arrInfo[1] + " " + arrInfo[3];
                Debug.Log("LoadBalls  i:" + str + "==" + s);
                CreatSaveBall(Convert.ToSingle(arrInfo[0]), Convert.ToSingle(arrInfo[1]), Convert.ToSingle(arrInfo[2]), Convert.ToInt32(arrInfo[3]), Convert.ToSingle(arrInfo[4]), Convert.ToSingle(arrInfo[5]), Convert.ToSingle(arrInfo[6]));
            }
        }
        Invoke("RestBallState", 0.5f);
    }

    void RestBallState()
    {
        UpdateBallState(true);
    }
    /// <summary>
    /// 创建之前保存的球
    /// </summary>
    public void CreatSaveBall(float px, float py, float pz, int powNum, float xx, float yy, float zz)
    {
        if (powNum < missionDef.GoalBallId)
        {
            Vector3 creatpos = new Vector3(px, py, 0);
            GameObject ballObj = Instantiate(_prefab, creatpos, Quaternion.identity);
            ballObj.transform.SetParent(GameObject.FindGameObjectWithTag("GameSpart").transform);
            ballObj.transform.localPosition = creatpos;
            ballObj.transform.localScale = new Vector3(1, 1, 1);

            Transform ball = ballObj.transform.Find("Ball_Gem_0");

            Ball b = UpdataBallPower(ballObj, powNum);
            b.isFire = true;
            b.isDispatch = false;
            float scaleNum = missionDef.GetBallSizeRatio(powNum);
            ball.localScale = new Vector3(scaleNum, scaleNum, scaleNum);
            ball.GetComponent<Rigidbody>().mass = view.ballMass * scaleNum;
            ball.GetComponent<Rigidbody>().useGravity = true;
            ball.GetComponent<Rigidbody>().Sleep();

            Vector3 pos = new Vector3(0, 0, 0);
            pos.x = xx;
            pos.y = yy;
            pos.z = 0;
            ballObj.transform.Find("Ball_Gem_0").localPosition = pos;

            BallSkinUpdate(ball);
        }
    }
    /// <summary>
    /// 声场输出球
    /// </summary>
    /// <param name="gameObj"></param>
    /// <param name="powNum"></param>
    public Ball UpdataBallPower(GameObject gameObj, int powNum, int buffType = 0, bool isMerge = false)
    {
        Transform ball = gameObj.transform.Find("Ball_Gem_0");
        Ball b = ball.GetComponent<Ball>();
        if (b)
        {
            float scaleNum = missionDef.GetBallSizeRatio(powNum);
            if (isMerge)
            {
                b.scaleNum = scaleNum;
                //移動盒子讓它穩定一些
                ball.position = new Vector3(ball.position.x, ball.position.y, ball.position.z - 1);
                ball.GetComponent<Rigidbody>().isKinematic = false;
                // Freezes non-dispatched neighbours within 1.6 units while the ball grows; the
                // merged ball is at distance 0, so it is frozen too until OnBallScaleComplete.
                UpdateBallState(false, ball.gameObject);
                iTween.ScaleTo(
                   ball.gameObject,
                   iTween.Hash(
                        "scale", new Vector3(scaleNum, scaleNum, scaleNum) * 2.5f,
                        "time", 0.1f,
                        "oncomplete", "OnBallScale",
                        "oncompleteparams", gameObj,
                        "oncompletetarget", gameObject
                   )
                );
                // A merged ball takes the current skin mesh, which also replaces the buff mesh.
                if (ball.GetComponent<MeshFilter>().mesh != curMesh)
                {
                    ball.GetComponent<MeshFilter>().mesh = curMesh;
                    ball.GetComponent<MeshCollider>().sharedMesh = curMesh;
                }
            }
            else
            {
                ball.localScale = new Vector3(scaleNum, scaleNum, scaleNum);
            }
            ball.GetComponent<Rigidbody>().mass = view.ballMass * scaleNum;
            b.powerNum = powNum;
            b.buffType = buffType;
            Debug.Log("GameMediator---");
            b.UpdatePowner();
        }
        return b;
    }

    /// <summary>
    /// Shrinks back to the scaleNum that UpdataBallPower stored on the Ball before the grow tween
    /// started.
    /// </summary>
    void OnBallScale(GameObject gameObj)
    {
        Component ball = gameObj.transform.Find("Ball_Gem_0");
        float scaleNum = ball.GetComponent<Ball>().scaleNum;
        iTween.ScaleTo(
           ball.gameObject,
           iTween.Hash(
                "scale", new Vector3(scaleNum, scaleNum, scaleNum),
                "time", 0.1f,
                "oncomplete", "OnBallScaleComplete",
                "oncompleteparams", gameObj,
                "oncompletetarget", gameObject
           )
        );
    }

    /// <summary>
    /// The z+1 undoes the z-1 applied at merge start; the local z is then forced to 0 and every
    /// ball on the board is woken.
    /// </summary>
    void OnBallScaleComplete(GameObject gameObj)
    {
        Transform ball = gameObj.transform.Find("Ball_Gem_0");
        ball.GetComponent<Rigidbody>().isKinematic = false;
        ball.GetComponent<SphereCollider>().isTrigger = false;
        //資料ok後移動盒子讓他彈起來
        ball.position = new Vector3(ball.position.x, ball.position.y, ball.position.z + 1);
        Vector3 pos = ball.GetComponent<RectTransform>().localPosition;
        ball.GetComponent<RectTransform>().localPosition = new Vector3(pos.x, pos.y, 0);
        UpdateBallState(true);
    }

    /// <summary>
    /// 更新場上小球的狀態--讓球都保持睡眠 大概1.5m內的小球 維持動作
    /// </summary>
    /// <param name="isMerge">是形合球傳ture</param>
    /// <param name="mergeObj">爲合球時 傳過來的大球</param>
    public void UpdateBallState(bool isMerge, GameObject mergeObj = null)
    {
        GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
        for (int i = 0; i < sparObj.transform.childCount; i++)
        {
            Transform ball = sparObj.transform.GetChild(i).transform.Find("Ball_Gem_0");
            if (ball)
            {
                Ball b = ball.GetComponent<Ball>();
                Rigidbody rb = ball.GetComponent<Rigidbody>();
                if (isMerge)
                {
                    rb.WakeUp();
                    rb.isKinematic = false;
                }
                else
                {
                    float distance = 0;
                    if (mergeObj)
                    {
                        distance = Vector3.Distance(mergeObj.GetComponent<Ball>().gameObject.transform.position, b.gameObject.transform.position);
                    }
                    // The unfired ball has isDispatch set, so it is never frozen here.
                    if (distance < 1.6f && !b.isDispatch)
                    {
                        rb.Sleep();
                        rb.isKinematic = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 使用炸弹
    /// </summary>
    void OnUseBomb()
    {
        Debug.Log("使用炸弹");
        CreatBall(BuffTypeEnum.weightBuffType);
        if (model.baseInfo.Isshoc == 1)
        {
            AllSDKManager.Vibrate();
        }
    }
    /// <summary>
    /// 使用随机球
    /// </summary>
    void OnUseRandomBall()
    {
        Debug.Log("使用随机球");
        CreatBall(BuffTypeEnum.randomBuffType);
        if (model.baseInfo.Isshoc == 1)
        {
            AllSDKManager.Vibrate();
        }
    }

    /// <summary>
    /// 在游戏中更换小球材质皮肤
    /// </summary>
    /// <param name="evt"></param>
    void ChangeBallSkin(strange.extensions.dispatcher.eventdispatcher.api.IEvent evt)
    {
        Debug.Log("游戏中更换小球皮肤:" + evt.data);

        string skinName = evt.data as string;
        string path = "Mesh/Mesh/" + skinName;
        curBallSkin = skinName;
        curMesh = Util.GetGameBallMesh(skinName, path);

        GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
        for (int i = 0; i < sparObj.transform.childCount; i++)
        {
            Transform ball = sparObj.transform.GetChild(i).transform.Find("Ball_Gem_0");
            var ballTemp = ball ? ball.GetComponent<Ball>() : null;
            if (ball && ballTemp && ballTemp.buffType == BuffTypeEnum.noBuff)
            {
                ball.GetComponent<MeshFilter>().mesh = curMesh;
                ball.GetComponent<MeshCollider>().sharedMesh = curMesh;

                //更新
                ball.GetComponent<Ball>().SetBallLightCircle();
            }
        }
    }

    /// <summary>
    /// 更新小球的外形
    /// </summary>
    /// <param name="bTransform"></param>
    private void BallSkinUpdate(Transform bTransform, Mesh mesh = null)
    {
        if (bTransform && curMesh)
        {
            if (mesh != null)
            {
                bTransform.GetComponent<MeshFilter>().mesh = mesh;
                bTransform.GetComponent<MeshCollider>().sharedMesh = mesh;
            }
            else
            {
                bTransform.GetComponent<MeshFilter>().mesh = curMesh;
                bTransform.GetComponent<MeshCollider>().sharedMesh = curMesh;
            }
        }
    }

    /// <summary>
    /// 游戏结束，棋盘满了
    /// </summary>
    public void OnGameOver()
    {
        Debug.Log("GameOver 。。。。");

        model.isGameOverToOverUI = true;

		UISignalManager.Instance.OpenUISignal.Dispatch(new CommandParam { UIName = UIDefine.Name.ReStart, });
    }

    /// <summary>
    /// 胜利通关动画完成
    /// </summary>
    public void OnVictoryComplete()
    {
        isCanVictoryFall = true;
        isCanSaveBallsPos = true;
        isPlayClearance = false;
        CreatBall();
        SaveCurBalls();
        CheckIsShowKeyBoxIcon();
    }

    /// <summary>
    /// The stamp overlay is applied only when the grain object exists and the Type3 preference is
    /// set. Without the Type2 preference the method returns and the background keeps its current
    /// sprites. Otherwise every panel loads from that skin id's folder and gets fixed positions and
    /// sizes.
    /// </summary>
    public void ReplaceBgSkin()
    {
		var cb = GameObject.FindGameObjectWithTag("CanvasBg").transform;
		if (cb.Find("BgImage").Find("grain") != null)
		{
			if (PlayerPrefs.HasKey("NewShopUIView_Item_totalSelect_Type3"))
			{
				int OldSkinId = PlayerPrefs.GetInt("NewShopUIView_Item_totalSelect_Type3");
				cb.Find("BgImage").Find("grain").gameObject.SetActive(true);
				cb.Find("BgImage").Find("grain").GetComponent<Image>().sprite = Resources.Load("NewSkin/stamp/" + OldSkinId, typeof(Sprite)) as Sprite;
				cb.Find("BgImage").Find("grain").GetComponent<Image>().SetNativeSize();
			}
		}
		if (!PlayerPrefs.HasKey("NewShopUIView_Item_totalSelect_Type2"))
			return;
        int pid = PlayerPrefs.GetInt("NewShopUIView_Item_totalSelect_Type2");

        Component left = GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage").Find("LeftBgImage");
        left.GetComponent<Image>().sprite = getSprite(pid, "leftBg");
        left.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 291f);

        Component right = GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage").Find("RightBgImage");
        right.GetComponent<Image>().sprite = getSprite(pid, "rightBg");
        right.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 291f);

        GameObject.FindGameObjectWithTag("UnderLeft").transform.Find("WoodLeft").Find("UnderLeftImg").GetComponent<Image>().sprite = getSprite(pid, "leftWood");
        GameObject.FindGameObjectWithTag("UnderRight").transform.Find("WoodRight").Find("UnderRightImg").GetComponent<Image>().sprite = getSprite(pid, "rightWood");

        Component leftUp = GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage").Find("LeftBgUp");
        leftUp.GetComponent<Image>().sprite = getSprite(pid, "leftMask");
        leftUp.GetComponent<RectTransform>().sizeDelta = new Vector2(388, 180);
        leftUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 1042.3f);

        Component leftDown = GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage").Find("LeftBgDown");
        leftDown.GetComponent<Image>().sprite = getSprite(pid, "leftMask");
        leftDown.GetComponent<RectTransform>().sizeDelta = new Vector2(388, 764);
        leftDown.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -750);

        Component rightUp = GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage").Find("RightBgUp");
        rightUp.GetComponent<Image>().sprite = getSprite(pid, "rightMask");
        rightUp.GetComponent<RectTransform>().sizeDelta = new Vector2(388, 180);
        rightUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 1042.5f);

        Component rightDown = GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage").Find("RightBgDown");
        rightDown.GetComponent<Image>().sprite = getSprite(pid, "rightMask");
        rightDown.GetComponent<RectTransform>().sizeDelta = new Vector2(388, 764);
        rightDown.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -750);

        var cr = GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("UpPassBg");
        cr.GetComponent<Image>().sprite = getSprite(pid, "title");
        
    }
    /// <summary>
    /// Loads "NewSkin/skin/&lt;id&gt;/&lt;name&gt;"; Resources.Load returns null for a missing
    /// asset, which leaves the Image with no sprite.
    /// </summary>
    Sprite getSprite(int uiType, string name)
    {
        return Resources.Load("NewSkin/skin/" + uiType + "/" + name, typeof(Sprite)) as Sprite;
    }
    /// <summary>
    /// Builds "MyImg/BgSkin/&lt;Image&gt;/&lt;Image&gt;_&lt;loadName&gt;" from the skin definition
    /// and assigns the sprite to the named BgImage child.
    /// </summary>
    void GetReplaceBgSkinLoadPath(string objName, string loadName, BuyBgSkinData data)
    {
        string path = "MyImg/BgSkin/" + data.SkinDef.Image + "/" + data.SkinDef.Image + "_" + loadName;
        Sprite skin = Util.GetSpritePrefabs(data.SkinDef.Image + "_" + loadName, path);
        GameObject.FindGameObjectWithTag("CanvasBg").transform.Find("BgImage").Find(objName).GetComponent<Image>().sprite = skin;
    }

    /// <summary>
    /// 检查范围内的球进行合球
    /// </summary>
    /// <param name="mergeObj"></param>
    public void CheckRangeBall(GameObject mergeObj)
    {
        if (mergeObj)
        {
            GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
            for (int i = 0; i < sparObj.transform.childCount; i++)
            {
                Transform ball = sparObj.transform.GetChild(i).transform.Find("Ball_Gem_0");
                if (ball)
                {
                    Ball b = ball.GetComponent<Ball>();
                    Ball mergeBall = mergeObj.GetComponent<Ball>();
                    if (b != mergeBall && mergeBall.powerNum == b.powerNum && b.isFire && !b.isMerged && !b.isClearing && !b.isEnter && Vector3.Distance(mergeBall.gameObject.transform.position, b.gameObject.transform.position) <= 1.2f)
                    {
                        b.RangeMerge(mergeObj, true);
                        return;
                    }
                }
            }
        }
    }

    private void BatterCheck()
    {
        BatterEffectCheck();
    }

    /// <summary>
    /// Runs 1.1 s after the last merge. A window with at least two chained merges counts toward
    /// totalbatterNum. Counters reset afterwards, and a save happens unless a clearance is playing.
    /// </summary>
    private void CheckBatter()
    {
        Debug.Log("连击 ---》" + batterNum);
        if (batterNum >= 1)
        {
            totalbatterNum++;
            OnBatter();
        }
        BatterEffectCheck();

        batterNum = 0;
        batterCount = 0;
        if (isCanSaveBallsPos)  //达成条件播放动画的时候保存的数据会有问题
        {
            SaveCurBalls();
        }
    }

    /// <summary>
    /// Thresholds are tested from highest to lowest. With thresholds 2, 4, 6 and 8, a batterCount
    /// of 5 shows "cool". Below the lowest threshold nothing is shown.
    /// </summary>
    void BatterEffectCheck()
    {
        string batterUI_Name = "";
        if (batterCount >= excellentBatterCheckIndex)
        {
            batterUI_Name = "excellent";
        }
        else if (batterCount >= sixBatterCheckIndex)
        {
            batterUI_Name = "666";
        }
        else if (batterCount >= coolBatterCheckIndex)
        {
            batterUI_Name = "cool";
        }
        else if (batterCount >= goodBatterCheckIndex)
        {
            batterUI_Name = "good";
        }
        if (batterUI_Name == "")
        {
            return;
        }

        GameObject noticePrefab = Instantiate(Resources.Load("NewSkin/notice")) as GameObject;
        noticePrefab.transform.SetParent(GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("Menu").transform);
        noticePrefab.transform.localPosition = Vector3.zero;
        noticePrefab.transform.localScale = Vector3.zero;
        noticePrefab.transform.localEulerAngles = Vector3.zero;
        noticePrefab.transform.GetComponent<Image>().sprite = Resources.Load("NewSkin/Notice/" + batterUI_Name, typeof(Sprite)) as Sprite;
        noticePrefab.transform.GetComponent<Image>().SetNativeSize();

        // The notice pops in over 0.4 s and rises to 250. After 0.5 s it fades, rises to 300 and
        // shrinks to 0.4 over 0.15 s, then is destroyed.
        noticePrefab.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack)
                           .OnComplete(delegate
                            {
                                noticePrefab.transform.DOLocalMoveY(250, 0.15f)
                                .OnComplete(delegate
                                {
                                    noticePrefab.transform.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0), 0.15f).SetDelay(0.5f);
                                    noticePrefab.transform.DOLocalMoveY(300, 0.15f).SetDelay(0.5f);
                                    noticePrefab.transform.DOScale(new Vector3(0.4f,0.4f,0.4f), 0.15f).SetDelay(0.5f)
                                        .OnComplete(delegate { Destroy(noticePrefab); });
                                });
                            });

        batterCount = 0;
    }

    /// <summary>
    /// Stores the combo total in the model but sends the red gift request only after the cooldown.
    /// Cleared at t=100 with a 10 s cooldown, a combo at t=108 sends nothing and one at t=111 sends
    /// the request.
    /// </summary>
    private void OnBatter()
    {
        if (totalbatterNum >= 1)
        {
            if(GameSignalManager.getInstance().isShowWaitToTake && isSendRequestWaiting)
            {
                Debug.LogWarningFormat("此时待领取功能时间等待尚未结束,当前剩余时间为--{0}", GameSignalManager.getInstance().ShowWaitTimeLimit - timeCheck);
                return;
            }
            Debug.Log("连击总数：" + totalbatterNum);

            model.redGift_RemoveBall_OnBatterNum = totalbatterNum;

            if (Time.time - RedGiftState_RemoveBall_CD > RedGiftState_RemoveBall_CD_Time)
            {
                Debug.Log("连击 发送  》》" + totalbatterNum);
                dispatcher.Dispatch("UIController_GetRedGiftReceiveInfo", RedGiftState.RemoveBall);
            }
        }
    }

    /// <summary>
    /// Restarts the red gift cooldown and starts the combo total again from zero.
    /// </summary>
    void OnClearBatterNum()
    {
        RedGiftState_RemoveBall_CD = Time.time;

        totalbatterNum = 0;
        Debug.Log("连击 清除连消");
    }

    /// <summary>
    /// 判断齐游戏是否结束
    /// </summary>
    /// <returns></returns>
    public bool IsGameOver()
    {
        bool isOver = true;
        GameObject checkLayerObj = GameObject.FindGameObjectWithTag("CheckLayer");
        if (checkLayerObj)
        {
            for (int i = 0; i < checkLayerObj.transform.childCount; i++)
            {
                Transform chekPoint = checkLayerObj.transform.GetChild(i);
                if (chekPoint && !chekPoint.GetComponent<CheckPointScript>().isInCheck)
                {
                    isOver = false;
                }
            }
        }
        else
        {
            isOver = false;
        }
        return isOver;
    }
    /// <summary>
    /// 开始随机旋转动画
    /// </summary>
    /// <param name="obj"></param>
    public void StartRandomRotate(GameObject obj)
    {
        if (obj.transform.Find("Ball_Gem_0").GetComponent<Animation>().clip.name != "ball_RandomRotate")
        {
            obj.transform.Find("Ball_Gem_0").GetComponent<Animation>().clip = gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().GetClip("ball_RandomRotate");
        }
        obj.transform.Find("Ball_Gem_0").GetComponent<Animation>().clip.wrapMode = WrapMode.Loop;
        obj.transform.Find("Ball_Gem_0").GetComponent<Animation>().Play();
    }

    /// <summary>
    /// 场上球给予力学
    /// </summary>
    public void AddFouscBall()
    {
        GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
        for (int i = 0; i < sparObj.transform.childCount; i++)
        {
            Transform ball = sparObj.transform.GetChild(i).transform.Find("Ball_Gem_0");
            if (ball)
            {
                Ball b = ball.GetComponent<Ball>();
                if (b != null && b.isFire)
                {
                    ball.GetComponent<Rigidbody>().AddForce(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(50, 150), 0);
                }
            }
        }
    }
    void ChangeGlobalLight()
    {
        view.ChangeGlobalLight();
    }
    /// <summary>
    /// 销毁掉首通不要的球
    /// </summary>
    private void DestroyMinBall()
    {
        GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
        for (int i = 0; i < sparObj.transform.childCount; i++)
        {
            Ball b = sparObj.transform.GetChild(i).transform.Find("Ball_Gem_0").GetComponent<Ball>();
            int minCreatPower = missionDef.GetMinCreatBall();
            if (b.isFire && b.powerNum <= minCreatPower)
            {
                b.DieHandler();
            }
        }
    }

    void CheckIsShowKeyBoxIcon()
    {
        // The key shows while the levels cleared since the last key lie within options 1071 to 1072.
        int levels = model.GetKeyBoxLevelNumCount("");
        GameOptions options = GameDefManager.INSTANCE.GameOptions;
        // Both bounds are inclusive: with 3 and 5, counts 3, 4 and 5 show the icon.
        dispatcher.Dispatch("Menu_ShowKeyBoxIcon", levels >= options.ShowKeyLevelMix && levels <= options.ShowKeyLevelMax);
    }

    /// <summary>
    /// Walks backwards and clears fired balls, sparing the goal ball's wrapper; unfired balls are
    /// left in place.
    /// </summary>
    public void ClearAllBall()
    {
        GameObject sparObj = GameObject.FindGameObjectWithTag("GameSpart");
        for (int i = sparObj.transform.childCount - 1; i >= 0; i--)
        {
            Transform ballObj = sparObj.transform.GetChild(i);
            if (ballObj != null && ballObj.transform.Find("Ball_Gem_0") != null)
            {
                Ball ball = ballObj.transform.Find("Ball_Gem_0").GetComponent<Ball>();
                if (ball && ball.isFire)
                {
                    if (maxBallObj)
                    {
                        // maxBallObj is the wrapper GameObject of the goal ball, so it is compared
                        // with the wrapper of this ball.
                        if (maxBallObj != ballObj.gameObject)
                        {
                            ball.ClearBall();
                        }
                    }
                    else
                    {
                        ball.ClearBall();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets only experience and score and refreshes the score display; level and mission stay as
    /// they are.
    /// </summary>
    public void ClrarData()
    {
        model.SetCurExp(0, "");
        model.SetScore(0, "");
        dispatcher.Dispatch("Menu_UpdateCurScore", model.GetScore(""));
    }
}
