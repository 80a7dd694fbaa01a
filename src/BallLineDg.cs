/*
 * Manages ball images that are children of this object. Start gathers them into pointList, then
 * SetColor and ShowPoint apply a tint or visibility to each collected image. MoveDg sends one
 * point from y -400 to 400 over eight seconds. On completion it calls itself again, restarting its
 * animation each cycle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using com.bribevex.Common;

public class BallLineDg : MonoBehaviour {
	bool isPlaying = false;
	public List<Transform> pointList = new List<Transform>();
	private void Awake()
	{
		GameObject canvasUI = GameObject.Find("CanvasUI");
		// Shifts CanvasUI down by 5.6 units as soon as this component wakes.
		canvasUI.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -5.6f, 0);
	}

	//设置小球的颜色
	public void SetColor(Color newC)
	{
		foreach (Transform t in pointList)
		{
			// Keeps each image's own alpha, so a faded point stays faded after recoloring.
			t.GetComponent<Image>().color = new Color(newC.r, newC.g, newC.b, t.GetComponent<Image>().color.a);
		}
	}

	public void ShowPoint(bool isActive)
	{
		foreach (Transform t in pointList)
		{
			t.GetComponent<Image>().enabled = isActive;
		}
	}

	void Start()
	{

		for (int i = 0; i < this.transform.childCount; i++)
		{
			Transform point = this.transform.GetChild(i);
			pointList.Add(point);
		}
	}


	void MoveDg(Transform point)
	{
		point.transform.localPosition = new Vector3(0, -400, 0);
		point.transform.DOLocalMove(new Vector3(0, 400, 0), 8f)
			.SetEase(Ease.Linear)
			.OnComplete(() =>
			{
				MoveDg(point);
			});
		point.GetComponent<Animation>().Stop();
		point.GetComponent<Animation>().Play("ballLineAnimation");
	}

	public void StartPlay()
	{
		if (isPlaying)
		{
			return;
		}
	}
}
