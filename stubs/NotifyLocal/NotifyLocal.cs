// Stand-in for the phone's local-notification plug-in: an alarm set under a key is kept (and logged)
// until it is cancelled; nothing rings here.
using System.Collections.Generic;
using UnityEngine;

public static class NotifyLocal
{
	public const int ALARM_KEY_TRESURE = 100;

	/// <summary>The alarms set, by key: the message and the time (Time.time) it is due.</summary>
	public static readonly Dictionary<int, KeyValuePair<string, float>> Alarms = new Dictionary<int, KeyValuePair<string, float>>();

	public static void alarm(string message, int delaySeconds, int key, bool cancel = false)
	{
		if (cancel) {
			Alarms.Remove(key);
			Debug.Log("NotifyLocal cancel " + key);
			return;
		}
		Alarms[key] = new KeyValuePair<string, float>(message, Time.time + delaySeconds);
		Debug.Log("NotifyLocal alarm " + key + " in " + delaySeconds + "s: " + message);
	}
}
