/*
 * Turns each EasyTouch touch release into a point on the world plane z = 0 and rebroadcasts it
 * through the static OnTouch event.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyTouch : MonoBehaviour {

	public delegate void CallBack (Vector2 touchPoint);
	public static event CallBack OnTouch;

	public static MyTouch mt;
	

	public GameObject player;
	public Vector2 point;
	public Ray ray;

	void Awake()
	{
		mt = this;

	}

	void OnEnable(){
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	void OnDisable(){
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

	void OnDestroy(){
		EasyTouch.On_TouchUp -= On_TouchUp;
	}



	public void On_TouchUp(Gesture gesture){

		ray = Camera.main.ScreenPointToRay(gesture.position);
		float planeZ = 0.0f;
		// Scales the ray until z reaches 0: an origin z of -10 with a direction z of 0.5 gives a
		// distance of 20.
		Vector3 worldPos = ray.origin + ray.direction * (planeZ - ray.origin.z) / ray.direction.z;
		point = new Vector2(worldPos.x, worldPos.y);
				
		if(OnTouch!=null)
		{
			OnTouch(point);
		}

		
	}



}
