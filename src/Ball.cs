/*
 * Drives one ball in a merge game. A fired ball that hits another fired ball of equal powerNum
 * locks onto it through RangeMerge. Update then glides it toward that target, faster as
 * GameMediator.batterCount rises. Within 0.12 units the target's MergeHandler raises its level,
 * restyles it and reports score, and this ball destroys its parent object 0.2 s later through
 * ClearBall. Trigger callbacks on an unfired ball gate isCanFire, and weight-buff and random-buff
 * balls change how a collision resolves.
 */
using UnityEngine;
using System;

public class Ball : strange.extensions.mediation.impl.EventMediator {
	public bool isFire;
	public int buffType = 0;
	bool isCheckPoint = false;
	GameObject mergeObj;
	public bool isEnter = false;
	GameMediator gameMediator;

	public int powerNum = 1;
	public bool isMerged = false;
	public bool isClearing;
	public bool isDispatch = true;

	public float scaleNum = 1;
	public bool isCanFire=true;

	// buff类型
	//0,无buff
	//1,重力球

	public float delayCallTime = 0;

	void Start() {
		gameMediator=GameObject.FindGameObjectWithTag ("ScriptsController").GetComponent<GameMediator>();
	}

	void Update () {
        try
        {
            // Base speed is 5 units per second, scaled by combo count: batterCount 2 gives 5 × 1.2
            // = 6, and 4 or more gives 7.
            float speed = 5;
            if (gameMediator != null)
            {
                if (GameMediator.batterCount > 3)
                {
                    speed *= 1.4f;
                }
                else if (GameMediator.batterCount > 2)
                {
                    speed *= 1.3f;
                }
                else if (GameMediator.batterCount > 1)
                {
                    speed *= 1.2f;
                }
                else if (GameMediator.batterCount > 0)
                {
                    speed *= 1.1f;
                }
            }
            float s = speed * Time.deltaTime;
            // With no delay, delayCallTime is 0, so Time.time passes the check at once. A delayed
            // merge waits until Time.time + 0.3 s.
            if (this.isCheckPoint && Time.time > delayCallTime)
            {
                // Only a delayed merge is rechecked. If the target's level changed during the
                // wait, this ball drops the pursuit and gets its normal physics back.
                if (this.delayCallTime != 0 && this.mergeObj != null && mergeObj.GetComponent<Ball>().powerNum != this.powerNum)
                {
                    this.isEnter = false;
                    this.delayCallTime = 0;
                    this.gameObject.GetComponent<Rigidbody>().WakeUp();
                    gameObject.GetComponent<SphereCollider>().isTrigger = false;
                    this.gameObject.GetComponent<Rigidbody>().useGravity = true;
                    this.mergeObj = null;
                    this.delayCallTime = 0;
                    this.isCheckPoint = false;
                }
                if (this.mergeObj)
                {
                    Vector3 startPoint = this.gameObject.GetComponent<RectTransform>().position;
                    Vector3 point = mergeObj.GetComponent<RectTransform>().position;

                    // Reaching the target upgrades it, and this ball is removed 0.2 s later. Any
                    // pending ClearBall is cancelled first so only one is queued, and clearing
                    // isCheckPoint stops further movement.
                    if (Vector3.Distance(startPoint, point) < 0.12f)
                    {
                        isClearing = true;
                        mergeObj.GetComponent<Ball>().MergeHandler();
                        if (IsInvoking("ClearBall"))
                        {
                            CancelInvoke("ClearBall");
                        }
                        Invoke("ClearBall", 0.2f);
                        isCheckPoint = false;
                        powerNum = 0;
                    }
                    else
                    {
                        // The step s is scaled by deltaTime. At speed 6 and 60 fps the ball moves
                        // about 0.1 units per frame.
                        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, point, s);
                    }
                }
            }
        }
        catch (Exception)
        {
            Debug.Log("UpdatePowner  update error:" + this.ToString());
        }

	}
	/// <summary>
	/// 当前部遇到炮弹 停止发射
	/// </summary>
	private void OnTriggerEnter(Collider collision)
	{
		// Runs only on an unfired ball, such as the one waiting to launch. Another ball entering
		// its trigger blocks firing, and a 1.5 s timer, restarted on each entry, restores firing
		// even if no exit is reported.
		if (!isFire && collision.tag == "Ball")
        {
			isCanFire = false;
            if (IsInvoking("OnclearCanFire"))
            {
				CancelInvoke("OnclearCanFire");
			}

			Invoke("OnclearCanFire",1.5f);
		}
	}
	/// <summary>
	/// 离开隔离线取消状态
	/// </summary>
	private void OnTriggerExit(Collider collision)
	{
		if (!isFire && collision.tag == "Ball")
		{
			isCanFire = true;
		}
	}

	private void OnclearCanFire()
    {
		isCanFire = true;
	}

	void OnCollisionEnter (Collision other) {
		// The first non-wall contact of a fired ball reports FireBallComplete. isDispatch ensures
		// it is reported once.
		if (isDispatch && other.collider.tag != "Wall" && isFire) {
			gameMediator.FireBallComplete ();
			isDispatch = false;
		}

        Ball go = other.collider.gameObject.GetComponent<Ball>();
        if (other.collider.tag == "Ball" && go.isFire)
		{
            if (isDispatch)
            {
                gameMediator.FireBallComplete();
                isDispatch = false;
            }
            // Both balls must already be outside any merge before a new one can start.
            if (isFire && !isEnter && !go.isEnter)
            {
                // A weight-buff ball merges with nothing. It plays the ballColors[0] effect, calls
                // AddFouscBall and removes itself after 0.4 s.
                if (buffType == BuffTypeEnum.weightBuffType)
                {
                    powerNum = 0;
                    Color color = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballColors[powerNum];
				    Fuse(color);
				    gameMediator.AddFouscBall();
				    Invoke ("ClearBall", 0.4f);
				    return;
                }

                //道具球相撞
                if (go.buffType == BuffTypeEnum.randomBuffType)
                {
                    // A random-buff ball takes this ball's level and becomes plain, so the
                    // equal-level test below then passes and the two merge.
                    go.powerNum = this.powerNum;
                    go.buffType = BuffTypeEnum.noBuff;
				}

                if (go.powerNum == this.powerNum && go.buffType!=BuffTypeEnum.weightBuffType )
                {
                    RangeMerge(other.collider.gameObject);
                }
            }
        }
	}
	/// <summary>
	/// 合并检查
	/// </summary>
	public void RangeMerge(GameObject obj,bool isDelay=false)
    {
		// A ball holds at most one target, and a ball that is itself a target cannot start its own
		// merge. The target is made kinematic so it stays put. This ball turns kinematic and
		// trigger so it passes through other balls while Update moves it.
		if (!isEnter && mergeObj==null) {
			mergeObj = obj;
			mergeObj.GetComponent<Ball> ().isEnter = true;
            mergeObj.GetComponent<Rigidbody>().isKinematic = true;
            mergeObj.GetComponent<SphereCollider>().isTrigger = false;
			isEnter = true;
			this.gameObject.GetComponent<Rigidbody> ().Sleep ();
			this.gameObject.GetComponent<Rigidbody> ().useGravity = false;
			this.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			gameObject.GetComponent<SphereCollider> ().isTrigger = true;
            // The delayed path waits 0.3 s and makes Update recheck the levels before moving.
            if (isDelay)
            {
                delayCallTime = Time.time + 0.3f;
            }
            else
            {
				delayCallTime = 0;
			}
            isCheckPoint = true;
		}
	}

	public void ClearBall()
    {
        // The target is released back to gravity and collisions before this ball goes away.
        if (mergeObj)
        {
			mergeObj.GetComponent<Ball>().isEnter = false;
			mergeObj.GetComponent<Rigidbody>().WakeUp();
			mergeObj.GetComponent<SphereCollider>().isTrigger = false;
			mergeObj.GetComponent<Rigidbody>().useGravity = true;
		}
		mergeObj = null;
		isEnter = false;
		isCheckPoint = false;
		powerNum =0;
		// The ball is a child of the object that carries FuseEffect, so the whole parent is
		// destroyed.
		Destroy(gameObject.transform.parent.gameObject);
	}

	/// <summary>
	/// Mergers the handler.
	/// 发射小球撞击时，向上合并一级小球
	/// </summary>
	public void MergeHandler()
    {
        // Level-0 balls never upgrade.
        if (powerNum > 0)
        {
            isMerged = true;

            // Score uses the level before the upgrade. The effect colour ballColors[powerNum]
            // matches the colour UpdatePowner gives the new level at index powerNum − 1; for
            // example, level 2 plays ballColors[2] and becomes level 3.
            gameMediator.UpdateCurScore(powerNum);
            Color color = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballColors[powerNum];
            Fuse(color);

            powerNum++;
            gameMediator.UpdateMaxBall(gameObject.transform.parent.gameObject);
            Debug.Log("MergeHandler---");
            UpdatePowner();

            // The upgraded ball is handed back to GameMediator, which checks its neighbours.
            gameMediator.CheckRangeBall(this.gameObject);
        }
    }

	void Fuse(Color color)
    {
		// FuseEffect is added to the parent the first time it is needed and reused after that.
		if(gameObject.transform.parent.gameObject.GetComponent<FuseEffect>())
        {
			gameObject.transform.parent.gameObject.GetComponent<FuseEffect>().SrartEffect(color, GameMediator.batterCount);

        }
        else
        {
			gameObject.transform.parent.gameObject.AddComponent<FuseEffect>();
			gameObject.transform.parent.gameObject.GetComponent<FuseEffect>().SrartEffect(color, GameMediator.batterCount);

		}
	}
	public void UpdatePowner()
    {
        try
        {

            // Values of 0 or below become 1, so every skin index below is at least 0.
            if (powerNum <= 1)
            {
                powerNum = 1;
            }

            // Buff balls take their skin from buffBallSkins[buffType − 1], so weight uses index 0
            // and random uses index 1. Plain balls use ballSkins[powerNum − 1].
            if (buffType != BuffTypeEnum.noBuff)
            {
                GetComponent<MeshRenderer>().materials[1].mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.buffBallSkins[buffType - 1];
            }
            else
            {
                GetComponent<MeshRenderer>().materials[1].mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballSkins[powerNum - 1];
            }
            Color color = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballColors[powerNum - 1];
            GetComponent<MeshRenderer>()
                .materials[0].SetColor("_Color",color);

            // meshImg from the level definition is 1-based and picks the mesh texture for material
            // 0.
            int mashImg = GameDefManager.INSTANCE.GetBallDef(powerNum).meshImg;
            GetComponent<MeshRenderer>().materials[0].mainTexture = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballColorMeshSkins[mashImg-1];
            if (buffType == BuffTypeEnum.noBuff)
            {
			    SetBallLightCircle ();
		    }
        }
        catch (Exception) {
          // Failures are logged instead of thrown, so the ball keeps its previous look.
          Debug.Log("UpdatePowner error:" + this.ToString());
        }
	}

	public void SetBallLightCircle()
    {
		if (buffType != BuffTypeEnum.noBuff) {
			return;
		}
		Util.ChangeLightCircle(gameObject,"");
	}

	/// <summary>
	/// 炮弹死亡
	/// </summary>
	public void DieHandler()
    {
        gameMediator.UpdateCurScore(powerNum);
        Color color = GameObject.FindGameObjectWithTag("ScriptsController").GetComponent<GameMediator>().view.ballColors[powerNum];
        Fuse(color);

		Invoke ("AddFourceHanler",0.1f);
	}
	void AddFourceHanler()
    {
		// The integer Random.Range excludes its maximum, so the push is −50..49 sideways and
		// 50..149 upward. The ball is then removed 0.2 s later, about 0.3 s after DieHandler.
		GetComponent<Rigidbody>().AddForce(UnityEngine.Random.Range(-50,50),UnityEngine.Random.Range(50,150),0);
		Invoke ("ClearBall",0.2f);
	}

	public void hideTrail()
    {
		// The trail is disabled 2 s later.
		Invoke ("HideTrailRender",2);
	}
	private void HideTrailRender()
    {
		transform.GetComponent<TrailRenderer> ().enabled = false;
	}
}
