using UnityEngine;

public class KeyListener : MonoBehaviour
{
	public delegate void KeyCallback(KeyCode key);
	public static event KeyCallback OnKeyPressed;

	void Update()
	{
		// Escape is Android's back key.
		if (Input.GetKeyDown(KeyCode.Escape) && OnKeyPressed != null)
		{
			OnKeyPressed(KeyCode.Escape);
		}
	}
}
