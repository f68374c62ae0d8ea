/*
 * Vibrates the device through the Android vibrator service, unless the vibration setting has
 * switched it off.
 */
using UnityEngine;

public static class Vibration
{
	public static bool enabled = true;

	public static void Vibrate(long milliseconds)
	{
		if (!enabled)
		{
			return;
		}
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject vibrator = activity.Call<AndroidJavaObject>("getSystemService", "vibrator");
		vibrator.Call("vibrate", milliseconds);
	}
}
