/*
 * Button that switches to target_scene through SceneLoader, while an Escape key from KeyListener
 * instead ends the game through GameController.
 */
using UnityEngine;

public class SwitchBackToScene : MonoBehaviour
{
	public SceneLoader.Scenes target_scene;

	void OnEnable(){
		KeyListener.OnKeyPressed += ProcessKey;
	}

	void OnDisable(){
		KeyListener.OnKeyPressed -= ProcessKey;
	}

	public void ProcessKey(KeyCode key){

		if (key == KeyCode.Escape) {
			PauseGameOver();
		}
	}

	//Come here when the button is clicked
	public void Action()
	{
		SceneLoader.Instance.SwitchToScene(target_scene);
	}

	public void PauseGameOver(){
		GameController.Instance.GameOver ();
	}
}
