using UnityEngine;

public static class Vibration
{
	/// <summary>
	/// Vibrates the device while vibration is on. Handheld takes no duration, so milliseconds is unused.
	/// </summary>
	public static void Vibrate(long milliseconds)
	{
		if (GameSettings.IsVibroEnabled())
			Handheld.Vibrate();
	}
}
