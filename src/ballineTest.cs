/*
 * When enabled, collects every clip name in the Animation and crossfades through them in order,
 * waiting for each clip's length. After the last clip it starts over, and it stops looping once it
 * reaches ballLineAnimation, leaving that clip playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ballineTest : MonoBehaviour
{
	Animation ani;
	List<string> list;
	private void OnEnable()
	{

		ani = GetComponent<Animation>();

		list = new List<string>();
		foreach (AnimationState item in ani)
		{
			list.Add(item.name);
		}
		StartCoroutine(PlayAnima());
	}

	IEnumerator PlayAnima()
	{
		foreach (var item in list)
		{
			ani.CrossFade(item);
			if (item == "ballLineAnimation")
				break;
			yield return new WaitForSeconds(ani.GetClip(item).length);
			if (item.CompareTo(list[list.Count - 1]) == 0)
			{
				StartCoroutine(PlayAnima());
			}
		}



	}
}
