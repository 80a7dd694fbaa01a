/*
 * Holds the settings for one flying-icon effect: count, start position and its type, a Y value, a
 * scale, an optional sprite name and path, and a callback for when it ends.
 */
using UnityEngine;
using System;

public class FlyEffectData {

	public int Num=0;
	public string StartPosType ="coin";
	public float PosY = 100;

	public string LoadImgName="";
	public string LoadPath = "";

	public Vector3 StartPos;
	public float Scale = 1;
	public Action endCallBack;

    public FlyEffectData(int num, Vector3 startPos,string startPosType="coin",float posY=100,float scale=1 )
    {
        this.Num = num;
        this.StartPosType = startPosType;
        this.PosY = posY;
        this.StartPos = startPos;
        Scale = scale;
    }

    /// <summary>
    /// Sets the sprite separately from the constructor, which leaves both strings empty.
    /// </summary>
    public void SetImg(string imgName,string loadPath)
    {
        LoadImgName = imgName;
        LoadPath = loadPath;
    }
}
