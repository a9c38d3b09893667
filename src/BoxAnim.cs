/*
 * Target box: its mass comes from the easy-mode preference, a Shot hit plays an animation and
 * sound, and leaving the line area scores and removes it.
 */
using UnityEngine;
using System.Collections;

public class BoxAnim : MonoBehaviour {

	private Animator boxAnim;
	private float touched;
	private Rigidbody rb;
	private int easyMode;
	private int scoreValue = 10;

	// Use this for initialization
	void Start () {
		// https://docs.unity3d.com/ru/current/ScriptReference/PlayerPrefs-index.html
		easyMode = PlayerPrefs.GetInt ("EasyModeEnabled", 0);
		
		boxAnim = GetComponent<Animator>();
		rb = GetComponent<Rigidbody> ();

		if (easyMode == 1) {	
			rb.mass = 1;	
		} else {
			rb.mass = 3;	
		}
	}

	// Update is called once per frame
	void Update () {
		// The position is cut to x and y before the polygon test.
		if(BoxLineExit.boxL && BoxLineExit.boxL.CheckBoxOut(transform.position))
		{
			GameController.Instance.AddScore (scoreValue, this.transform.position);
			Destroy (gameObject);
			GameController.Instance.NewGorodok ();
		}

	}

	void OnCollisionEnter (Collision other){

		if(other.gameObject.tag == "Shot"){
			boxAnim.SetTrigger ("startA");
			if(touched == 0){
				touched = 1;
				AudioController.PlaySound("hit");
			}
		
		}	

	}

	IEnumerator OnCollisionExit(Collision other){

		// touched returns to 0 a second after contact ends, so a burst of hits plays the sound
		// only once.
		if(touched == 1){
		yield return new WaitForSeconds(1);
		touched = 0;
		}
	}

}
