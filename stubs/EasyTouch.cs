// Stand-in for the EasyTouch touch plugin: the host raises On_TouchUp for a finger lifted at a screen point.
using UnityEngine;

public class EasyTouch
{
	public delegate void TouchUpHandler(Gesture gesture);
	public static event TouchUpHandler On_TouchUp;

	public static void TouchUp(Vector2 position)
	{
		if (On_TouchUp != null)
			On_TouchUp(new Gesture { position = position });
	}
}

public class Gesture
{
	public Vector2 position;
}
