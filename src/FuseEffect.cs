/*
 * Plays visual and audio feedback on a ball, scaled by a batterNum count. SrartEffect drives it: a
 * particle burst on the Ball_Gem_0 child, a ring in the CanvasBg canvas when the count is above
 * zero, a colored explosion when it is two or more, a randomly chosen looping spin, a sound and an
 * optional vibration. Effect objects come from three static pools shared by every instance. A
 * coroutine on this component puts each object back in its pool after a fixed delay. The prefabs
 * are loaded lazily by the bubble effect, which SrartEffect runs before the others.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using static com.bribevex.ManagerMediator;
using com.bribevex.ChannelSDK;

public class FuseEffect : MonoBehaviour
{
	/// <summary>
	/// Per-instance objects created by InitSnow, InitBallBg and InitBallEffect; snow and glow are
	/// children of this ball, while the background goes into the CanvasBg canvas.
	/// </summary>
	GameObject snowEffect;
	GameObject ballBg;
	GameObject ballEffect;
	Animation m_ani;
	/// <summary>
	/// Prefabs and pools are static, so all FuseEffect instances share them; BubbleP being null is
	/// the signal that the prefabs still need loading.
	/// </summary>
	static GameObject BubbleP;
	static GameObject BubbleEffectP;
	static GameObject BoomP;
	static List<GameObject> BubblePool = new List<GameObject>();
    static List<GameObject> BubbleEffectPool = new List<GameObject>();
    static List<GameObject> BoomPool = new List<GameObject>();
	static Transform poolParent;

	/// <summary>
	/// Order matters here: ShowBubbleEffect runs first because it loads the shared prefabs that the
	/// circle and boom effects instantiate from. StartOnlyRotate gets no count, so the spin here
	/// always runs at speed 1.
	/// </summary>
	public void SrartEffect(Color color, int batterNum = 0)
	{
		ShowBubbleEffect(batterNum);
		if (batterNum > 0)
		{
			ShowBubbleCircleEffect(color, batterNum);
		}
		ShowBoomEffect(color, batterNum);
		StartOnlyRotate();
		AudioManager.PlayAudio(AudioId.TankHeCheng);

		// Vibrates only when this settings flag equals exactly 1.
		if (Model.instance.baseInfo.Isshoc == 1)
		{
			AllSDKManager.Vibrate();
		}
	}

	//初始化预制体
	static void InitAllPrefab()
	{
		// Resources.Load returns null for a missing path, and the as cast keeps that null instead
		// of throwing.
		BubbleP = Resources.Load("Prefabs/hebingJieshu") as GameObject;
		BubbleEffectP = Resources.Load("Prefabs/circlePrefab") as GameObject;
		BoomP = Resources.Load("Prefabs/boomPrefab") as GameObject;
		// Pooled effects are parented to the object named ScriptsController, which is found by
		// name, not by tag.
		poolParent = GameObject.Find("ScriptsController").transform;
	}

	//获得气泡特效
	GameObject GetBubbleFromPool()
	{
		// Takes from the front of the list, so objects are reused in the order they were returned;
		// an empty pool makes a new copy. The pools have no size limit.
		if (BubblePool.Count > 0)
		{
			GameObject pooled = BubblePool[0];
			BubblePool.Remove(BubblePool[0]);
			return pooled;
		}
		else
		{
			return Instantiate(BubbleP);
		}
	}

	//保存特效
	IEnumerator SavePrefab(GameObject prefab, float waitTime, List<GameObject> prefabPool)
	{
		// The object can be handed out again as soon as it is back in the list. The null check
		// uses Unity's overload, so an object destroyed during the wait, for example together with
		// the gem it was parented to, is dropped instead of pooled.
		yield return new WaitForSeconds(waitTime);
		if (prefab != null)
		{
			prefabPool.Add(prefab);
			prefab.transform.SetParent(poolParent);
		}
	}

	//获得小泡圈特效
	GameObject GetBubbleEffectFromPool()
	{
		if (BubbleEffectPool.Count > 0)
		{
			GameObject pooled = BubbleEffectPool[0];
			BubbleEffectPool.Remove(BubbleEffectPool[0]);
			return pooled;
		}
		else
		{
			return Instantiate(BubbleEffectP);
		}
	}

	//获得爆炸特效
	GameObject GetBoomFromPool()
	{
		if (BoomPool.Count > 0)
		{
			GameObject pooled = BoomPool[0];
			BoomPool.Remove(BoomPool[0]);
			return pooled;
		}
		else
		{
			return Instantiate(BoomP);
		}
	}

	//气泡特效
	void ShowBubbleEffect(int batterNum = 0)
	{
		// This is the only place the three prefabs get loaded.
		if (BubbleP == null)
		{
			InitAllPrefab();
		}
		GameObject effectPrefab = GetBubbleFromPool();
		effectPrefab.transform.SetParent(transform.Find("Ball_Gem_0"));
		effectPrefab.transform.localPosition = new Vector3(0f, 20f, -80f);
		effectPrefab.transform.localEulerAngles = new Vector3(90f, 0, 0);
		// Scale grows 0.1 per count and stops at 1.3: a count of 2 gives 1.2, and 5 would give
		// 1.5, which is capped.
		float effectScale = 1f + 0.1f * batterNum;
		effectScale = effectScale > 1.3f ? 1.3f : effectScale;

		ParticleSystem effectPS = effectPrefab.GetComponent<ParticleSystem>();
		effectPrefab.transform.localScale = new Vector3(effectScale, effectScale, effectScale);
		// shape and main return module structs that write through to the particle system, so
		// setting their fields changes the live effect.
		var shapeModule = effectPS.shape;
		// Radius and particle limit are not capped: a count of 2 gives a radius of 0.05 and 22
		// particles.
		shapeModule.radius = 0f + 0.025f * batterNum;
		int maxParticle = 20 + batterNum;
		var effectPSmainModule = effectPS.main;
		effectPSmainModule.maxParticles = maxParticle;
		effectPrefab.GetComponent<ParticleSystem>().Play();
		// Goes back to the bubble pool after 1.5 seconds.
		StartCoroutine(SavePrefab(effectPrefab, 1.5f, BubblePool));
	}

	//小泡圈特效
	void ShowBubbleCircleEffect(Color mainColor, int batterNum = 0)
	{
		GameObject circlePrefab = GetBubbleEffectFromPool();
		// Unlike the other effects, this ring is placed in the CanvasBg UI canvas, 305 units above
		// the first child's local position.
		circlePrefab.transform.SetParent(GameObject.FindGameObjectWithTag("CanvasBg").transform);
		circlePrefab.transform.localPosition = new Vector3(transform.GetChild(0).localPosition.x, transform.GetChild(0).transform.localPosition.y + 305f, 0f);
		circlePrefab.transform.localScale = Vector3.zero;
		circlePrefab.transform.localEulerAngles = Vector3.zero;
		// Only reached with a count above zero; the target size is 1 plus 0.15 per count, capped
		// at 1.75, so 3 gives 1.45 and 5 or more give 1.75.
		float changeNum = (batterNum < 1) ? 1.0f : (1.0f + 0.15f * batterNum);
		changeNum = (changeNum > 1.75f) ? 1.75f : changeNum;
		var changeV = new Vector3(changeNum, changeNum, changeNum);
		// The ring starts at zero scale, grows for 1.15 seconds, then goes back to the pool 0.1
		// seconds later.
		circlePrefab.transform.DOScale(changeV, 1.15f).OnComplete(() => { StartCoroutine(SavePrefab(circlePrefab, 0.1f, BubbleEffectPool)); });
		circlePrefab.transform.GetComponent<Image>().color = new Color(mainColor.r, mainColor.g, mainColor.b, 0.75f);
		circlePrefab.transform.GetChild(0).GetComponent<Image>().color = new Color(mainColor.r, mainColor.g, mainColor.b, 0.75f);
		// Both images start at 0.75 alpha in the given color and fade to clear over 0.6 seconds
		// after a 0.5 second delay, so the fade ends at 1.1 seconds, before the growth does.
		circlePrefab.transform.GetComponent<Image>().DOColor(new Color(mainColor.r, mainColor.g, mainColor.b, 0f), 0.6f).SetDelay(0.5f);
		circlePrefab.transform.GetChild(0).GetComponent<Image>().DOColor(new Color(mainColor.r, mainColor.g, mainColor.b, 0f), 0.6f).SetDelay(0.5f);
	}

	//爆炸特效
	void ShowBoomEffect(Color mainColor, int batterNum = 0)
	{
		// No explosion for counts below two.
		if (batterNum < 2)
		{
			return;
		}
		GameObject effectPrefab = GetBoomFromPool();
		// The effect is placed 80 units in front of the gem, then moved under the ball root below.
		// SetParent keeps the world position by default, so the explosion stays where it started
		// and does not follow the gem's spin.
		effectPrefab.transform.SetParent(transform.Find("Ball_Gem_0"));
		effectPrefab.transform.localPosition = new Vector3(0f, 0f, -80f);
		effectPrefab.transform.localScale = Vector3.one;
		effectPrefab.transform.localEulerAngles = new Vector3(90f, 0, 0);
		var effectPSmainModule = effectPrefab.GetComponent<ParticleSystem>().main;
		// Both ends of the gradient are the same color, so every particle starts in mainColor.
		effectPSmainModule.startColor = new ParticleSystem.MinMaxGradient { colorMin = mainColor, colorMax = mainColor };
		effectPrefab.transform.SetParent(transform);

		// Counts are offset by 2, the lowest count that gets here. Speed rises 0.15 per count: 4
		// gives 1.3, and 5 gives 1.45, which is capped to 1.35.
		float simulation = 1f + 0.15f * (batterNum - 2);
		simulation = simulation > 1.35f ? 1.35f : simulation;
		effectPSmainModule.simulationSpeed = simulation;

		// A count of 5 gives 0.195; 6 gives 0.21, which is capped to 0.2.
		float startSize = 0.15f + (batterNum - 2) * 0.015f;
		startSize = startSize > 0.2f ? 0.2f : startSize;
		effectPSmainModule.startSize = startSize;

		// At a count of 2, particles start between 1 and 10; at 5, between 10 and 28; at 6 the
		// minimum of 13 drops to 10 and the maximum of 34 drops to 30.
		float startSpeed_min = (batterNum - 2) * 3 + 1;
		float startSpeed_max = (batterNum - 2) * 6 + 10;
		startSpeed_min = startSpeed_min > 10f ? 10f : startSpeed_min;
		startSpeed_max = startSpeed_max > 30f ? 30f : startSpeed_max;
		effectPSmainModule.startSpeed = new ParticleSystem.MinMaxCurve { constantMin = startSpeed_min, constantMax = startSpeed_max };

		var effectPSLimitVelocityOverLifetimeModule = effectPrefab.GetComponent<ParticleSystem>().limitVelocityOverLifetime;
		// Damping falls as the count grows, with a floor of 0.65: 2 gives 0.99, 4 gives 0.69, and
		// 5 gives 0.54, which is raised to 0.65.
		effectPSLimitVelocityOverLifetimeModule.dampen = 0.99f - (batterNum - 2) * 0.15f;
		effectPSLimitVelocityOverLifetimeModule.dampen = effectPSLimitVelocityOverLifetimeModule.dampen < 0.65f ? 0.65f : effectPSLimitVelocityOverLifetimeModule.dampen;

		// The count is at least 2 here, so 1.5 plus 0.4 already exceeds the cap and the scale is
		// always 1.7, replacing the unit scale set above.
		float changeNum = 1.5f + 0.2f * (batterNum);
		changeNum = (changeNum > 1.7f) ? 1.7f : changeNum;
		effectPrefab.transform.localScale = new Vector3(changeNum, changeNum, changeNum);
		effectPrefab.GetComponent<ParticleSystem>().Play();
		// Goes back to the boom pool after 2 seconds.
		StartCoroutine(SavePrefab(effectPrefab, 2f, BoomPool));
	}

	void Water()
	{

	}

	void InitSnow()
	{
		// The result of Util.GetObjPrefabs is instantiated, so each ball gets its own SnowBomb
		// object at the gem's local position.
		snowEffect = Util.GetObjPrefabs("SnowBomb", "Effect/SnowBomb");
		snowEffect = GameObject.Instantiate(snowEffect);
		snowEffect.name = "SnowBomb";
		snowEffect.transform.SetParent(gameObject.transform);
		snowEffect.transform.localPosition = gameObject.transform.Find("Ball_Gem_0").localPosition;
	}

	void ResetSnowPos()
	{
		snowEffect.transform.localScale = new Vector3(0.18f, 0.18f, 0.18f);
		snowEffect.transform.localPosition = gameObject.transform.Find("Ball_Gem_0").localPosition;
	}

	void InitBallBg()
	{
		ballBg = Util.GetObjPrefabs("BallBg", "Effect/BallBg");
		ballBg = GameObject.Instantiate(ballBg);
		ballBg.name = "BallBg";
		// The background sits in the CanvasBg canvas at this ball's own local x and y, with z set
		// to 0.
		ballBg.transform.SetParent(GameObject.FindGameObjectWithTag("CanvasBg").transform);
		ballBg.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0f);
		ballBg.transform.localScale = Vector3.one;
	}

	void ResetBallBgPos()
	{
		// Offsets the ball's position by the gem's local offset times the ball's scale: a ball at
		// x 100 with scale 0.5 and a gem at x 20 gives 110.
		float ballBgNewPosX = gameObject.transform.localPosition.x + gameObject.transform.Find("Ball_Gem_0").localPosition.x * gameObject.transform.localScale.x;
		float ballBgNewPosY = gameObject.transform.localPosition.y + gameObject.transform.Find("Ball_Gem_0").localPosition.y * gameObject.transform.localScale.y;
		ballBg.transform.localPosition = new Vector3(ballBgNewPosX, ballBgNewPosY, 0f);
	}


	void InitBallEffect()
	{
		ballEffect = Util.GetObjPrefabs("BallEffect", "Effect/BallEffect");
		ballEffect = GameObject.Instantiate(ballEffect);
		ballEffect.name = "BallEffect";
		ballEffect.transform.SetParent(gameObject.transform);
		ballEffect.transform.localPosition = gameObject.transform.Find("Ball_Gem_0").localPosition;
		ballEffect.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	//雪雾特效
	public void StartOnlySnow()
	{
		// Creates the snow object on the first call and reuses it after that.
		if (snowEffect == null)
		{
			InitSnow();
		}
		snowEffect.transform.localScale = new Vector3(0.18f, 0.18f, 0.18f);
		ResetSnowPos();
		snowEffect.GetComponent<ParticleSystem>().Play();

		// Destroy takes effect at the end of the frame, after the snow particles have started.
		Destroy(gameObject.transform.Find("Ball_Gem_0").gameObject);
	}

	string GetRandomRotateClipName()
	{
		string result = "";
		// Integer Random.Range excludes the upper bound, so this picks 0 to 5 and every value has
		// a clip name.
		switch (Random.Range(0, 6))
		{
			case 0: result = "ball_rotate"; break;
			case 1: result = "ball_Xrotate"; break;
			case 2: result = "ball_rotateF"; break;
			case 3: result = "ball_XrotateF"; break;
			case 4: result = "ball_XYrotate"; break;
			case 5: result = "ball_XYrotateF"; break;
		}
		return result;
	}

	public void StartOnlyRotate(int batterNum = 0)
	{
		string rotateName = GetRandomRotateClipName();
		// The default clip is swapped only when the random pick differs from it; a newly set clip
		// is switched to loop.
		if (gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().clip.name != rotateName)
		{
			gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().clip = gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().GetClip(rotateName);
			gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().clip.wrapMode = WrapMode.Loop;
		}
		gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().Stop();
		m_ani = gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>();
		Random.Range(0, 2);
		// Every state gets the same speed: 1.4 for counts above 3, then 1.3, 1.2 and 1.1 for 3, 2
		// and 1, and 1 for zero or less.
		foreach (AnimationState state in m_ani)
		{
			float baseSpeed = 1;
			state.speed = baseSpeed;
			if (batterNum > 3)
			{
				state.speed = baseSpeed * 1.4f;
			} else if(batterNum > 2)
			{
				state.speed = baseSpeed * 1.3f;
			}else if(batterNum > 1)
			{
				state.speed = baseSpeed * 1.2f;
			}else if(batterNum > 0)
			{
				state.speed = baseSpeed * 1.1f;
			}
		}
		// Play with no name plays the default clip chosen above, restarting it after the Stop.
		gameObject.transform.Find("Ball_Gem_0").GetComponent<Animation>().Play();
		// If the gem has a trail, it is turned off while the gem spins.
		if (gameObject.transform.Find("Ball_Gem_0").GetComponent<TrailRenderer>())
		{
			gameObject.transform.Find("Ball_Gem_0").GetComponent<TrailRenderer>().enabled = false;
		}
	}

	Vector3 GetRandomRotate()
	{
		Vector3 rotation = Vector3.zero;
		// Picks 0 to 4; 4 has no case and leaves the zero vector.
		int num = UnityEngine.Random.Range(0, 5);
		switch (num)
		{
			case 0:
				rotation = new Vector3(90f, 0f, 0f);
				break;
			case 1:
				rotation = new Vector3(0f, 90f, 0f);
				break;
			case 3:
				rotation = new Vector3(10f, 90f, 0f);
				break;
			case 2:
				rotation = new Vector3(90f, 10f, 0f);
				break;
		}
		// Half the time the rotation is negated; a zero vector stays zero.
		int random = UnityEngine.Random.Range(0, 2);
		rotation = rotation * (float)((random == 0) ? -1 : 1);
		return rotation;
	}
}
