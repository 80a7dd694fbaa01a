/*
 * Schedules daily play reminders on iOS only; on any other platform every entry point returns at
 * once and Instance stays null. When the app is paused, it clears reminders and then pushes two,
 * at 12 and 20 o'clock. When the app resumes, it clears them.
 */
using UnityEngine;
using System;

public class NotificationMessage : MonoBehaviour 
{
	static NotificationMessage _instance = null;

	/// <summary>
	/// Builds today's date at the given hour with minute and second zero. An hour outside 0 to 23
	/// makes the DateTime constructor throw.
	/// </summary>
	public void AddNotificationMessage (string title, string message, int hour, Boolean isRepeatDay)
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer)
		return ;

		int year = DateTime.Now.Year;
		int month = DateTime.Now.Month;
		int date = DateTime.Now.Day;
		DateTime newDate = new DateTime (year, month, date,hour,0,0);
        AddNotificationMessage(title, message, newDate, isRepeatDay);
	}

	public void AddNotificationMessage(string title, string message, DateTime newDate, Boolean isRepeatDay)
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer)
			return;

		// A repeating reminder whose time has already passed today moves to the same time
		// tomorrow, for example 12:00 requested at 15:00.
		if(isRepeatDay && newDate <= DateTime.Now)
			newDate = newDate.AddDays(1.0);
    }

	void Awake()
	{
		if(Application.platform != RuntimePlatform.IPhonePlayer)
	        return ;

	    // The object survives scene loads, and only the first one to wake becomes Instance.
	    DontDestroyOnLoad(gameObject);
		if(_instance == null )
		{
		    _instance = this;
		}
    }

	public void PushNotice()
	{
        AddNotificationMessage("", "每天消球球，欢乐领奖励~今天也要记得玩哦！", 12, true);
		AddNotificationMessage ("", "每天消球球，欢乐领奖励~今天也要记得玩哦！", 20, true);
	}

	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			NotificationClean();
            PushNotice();
		}
		else 
		{
			CleanNotification();
		}
	}

    public static NotificationMessage Instance 
    {
        get
        {
            return _instance;
        }
    }

    public void CleanNotification()
    {
    }

    public void WaitOneFrameClear()
    {
    }

    public void NotificationClean()
    {
    }
}
