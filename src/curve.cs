/*
 * Moves this object from OldPos to NewPos along a randomized curve and then destroys it. StartMove
 * picks two random inner control points; p0 at (0,0) and p3 at (1,1) are fixed.
 * Util.GetCurveCoefficient maps progress to separate x and y fractions of the distance. Update
 * advances progress and calls StopMove at the end, which runs endCallBack before destroying the
 * object.
 */
using UnityEngine;
using System;

public class curve:MonoBehaviour
{
	Vector3 OldPos;//初始位置
	Vector3 NewPos;//终点位置
	float TimeYet = 0;//移动了的时间
	float TimeUp = 0.5f;//多久移动完成
	float Timedis;
	bool IfMove = false;
	Vector2 p0 = new Vector2(0f, 0f);
	Vector2 p3 = new Vector2(1f, 1f);
    float ctrlX, ctrlY;//移动时，控制曲线时的中点
    Vector2 p1;
	Vector2 p2;
	public System.Action endCallBack;

	void Start(){
	}

    void Update()
    {
        // Progress moves at most 0.01 per frame. At 30 fps a 0.5 s move therefore takes 50 frames,
        // about 1.7 s of real time.
        if (Time.time - Timedis >= 0.01f)
        {
            TimeYet += 0.01f;
            if (TimeYet>TimeUp)
            {
                // Clamping the time makes the last Move use a progress of exactly 1. Destroy takes
                // effect at the end of the frame, so that Move still runs.
                TimeYet = TimeUp;
                this.StopMove();
            }
            this.Move();
            Timedis = Time.time;
        }
    }

	void Move()
    {
		if(IfMove){
            float pro = TimeYet / TimeUp;//当前所在百分比

			Vector3 newpos = gameObject.transform.position;

            newpos.x = OldPos.x + (NewPos.x - OldPos.x) * Util.GetCurveCoefficient(p0, p1, p2, p3, pro).x;
            newpos.y = OldPos.y + (NewPos.y-OldPos.y)*Util.GetCurveCoefficient(p0, p1, p2, p3, pro).y;

            gameObject.transform.position = newpos;

		}
	}

	public void StartMove(Vector3 oldpos,Vector3 newpos,bool isFenSan=false,float timeup=0.5f)
    {
        TimeUp = timeup;
        OldPos = oldpos;
        NewPos = newpos;

        float x1 = 0;
        float y1 = 0;
        float x2 = 100;
        float y2 = 100;
        // The scatter mode widens the control points from 0..1 to x −3.5..3.5 and y −1..1, so the
        // path can swing past the straight line between the two ends.
        if (isFenSan)
        {
            x1 = -350;
            y1 = -100;
            x2 = 350;
            y2 = 100;
        }
        p1.x = UnityEngine.Random.Range(x1, x2) / 100;
		p1.y = UnityEngine.Random.Range(y1, y2) / 100;
        p2.x = UnityEngine.Random.Range(x1, x2) / 100;
        p2.y = UnityEngine.Random.Range(y1, y2) / 100;
        ctrlX = UnityEngine.Random.Range(0, Screen.width);
        ctrlY = UnityEngine.Random.Range(0, Screen.height);

        IfMove = true;
	}
	/// <summary>
	/// 移动完成删除移动物体
	/// </summary>
	public void StopMove()
    {        
        if (endCallBack!=null)
        {
			endCallBack ();
		}
		Destroy (this.gameObject);
	}
}
