/*
 * Animates a spinning coin on a UI Image by switching among four coin sprites every 0.1 s. A
 * random starting frame keeps several coins out of step with one another. StartEffect and
 * StopEffect turn the switching on and off through isRotate, which starts out true.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class BoxGiftCoinEffect : MonoBehaviour
{
    bool isRotate = true;
    float timeDis = 0.1f;
    List<Sprite> imgList;
    int index;
    float timeTotal;
    float nowTime;
    void Start()
    {
        imgList = new List<Sprite>();
        imgList.Add(Util.GetPrefabSprite("CoinIcon1", "Sprite/CoinIcon1"));
        imgList.Add(Util.GetPrefabSprite("CoinIcon2", "Sprite/CoinIcon2"));
        imgList.Add(Util.GetPrefabSprite("CoinIcon3", "Sprite/CoinIcon3"));
        imgList.Add(Util.GetPrefabSprite("CoinIcon4", "Sprite/CoinIcon4"));
        gameObject.GetComponent<Image>().sprite = imgList[0];
        // Random.Range with int arguments excludes the upper bound, so the first frame index is 0
        // to 3. The image still shows sprite 0 until the first switch.
        index = Random.Range(0, 4);
    }

    void Update()
    {
        if (isRotate)
        {
            // nowTime starts at 0, so the first switch happens once Time.time reaches 0.1.
            if (Time.time - nowTime >= timeDis)
            {
                if (index >= imgList.Count)
                {
                    index = 0;
                }
                nowTime = Time.time;
                gameObject.GetComponent<Image>().sprite = imgList[index];
                // The Image is resized to each new sprite's own pixel size.
                gameObject.GetComponent<Image>().SetNativeSize();
                index++;
                // The index wraps after the increment as well, so it always points to a valid
                // frame.
                if (index >= imgList.Count)
                {
                    index = 0;
                }
            }
        }
    }

    public void StartEffect()
    {
        isRotate = true;
    }

    public void StopEffect()
    {
        isRotate = false;
    }
}
