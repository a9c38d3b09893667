using UnityEngine;

/// <summary>
/// Opens URL, which can be set in the Inspector, on click.
/// </summary>
public class OpenURL : MonoBehaviour
{
	//Come here when the button is clicked
    public string URL = "http://www.studio.example/";

	public void Action()
	{
		//Open URL here
		Application.OpenURL(URL);
	}
}
