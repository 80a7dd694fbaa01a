/*
 * Plays a four-frame sprite flipbook on this object's UI Image and then destroys the object. Start
 * loads the four sprites. play tints and shows the image and starts the sequence, and Update then
 * shows the next frame every 0.1 s. After the fourth frame, Update stops the sequence and destroys
 * the object, so the whole effect lasts about 0.4 s.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BallEffect : MonoBehaviour {

	bool isRotate=false;
	List<Sprite> imgList;
	int index=0;
	float timeDis = 0.1f;
	float nowTime;
	Color curColor;
	// Use this for initialization
	void Start () {
        imgList = new List<Sprite>();
		var img1 = Util.GetSpritePrefabs ("ballEffect1","Sprite/Sprite/effect_icon_1");
		var img2 = Util.GetSpritePrefabs ("ballEffect2","Sprite/Sprite/effect_icon_2");
		var img3 = Util.GetSpritePrefabs ("ballEffect3","Sprite/Sprite/effect_icon_3");
		var img4 = Util.GetSpritePrefabs ("ballEffect4","Sprite/Sprite/effect_icon_4");
		imgList.Add (img1);
		imgList.Add (img2);
		imgList.Add (img3);
		imgList.Add (img4);
		
	}


	public void PlayComplete(string pamer){
		Destroy (this.gameObject);
	}

    public void PlayShowComplete(string pamer){
		isRotate = true;
	}
	/// <summary>
	/// 播放效果
	/// </summary>
	/// <param name="color">Color.</param>
	public void play(Color color )
    {
		// Restarting from frame 0 lets a repeated call replay the full sequence.
		index = 0;
		curColor = color;
		gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;
		gameObject.GetComponent<UnityEngine.UI.Image>().color = curColor;
		PlayShowComplete ("");
	}

    void Update()
    {
		// nowTime starts at 0, so the first frame appears on the first Update after play.
		if( isRotate && Time.time - nowTime >= timeDis)
        {
			if (index >= imgList.Count)
            {
				index = 0;
			}
			nowTime = Time.time;
            gameObject.GetComponent<UnityEngine.UI.Image>().sprite = imgList[index];
            gameObject.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
            gameObject.GetComponent<UnityEngine.UI.Image>().color = curColor;
            index++;
			// Only one pass is played. Reaching the end destroys the effect instead of looping.
			if (index >= imgList.Count) {
				isRotate = false;
				PlayComplete ("");
			}
		}
	}
}
