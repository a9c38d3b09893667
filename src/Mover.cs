/*
 * Drives a physics body each fixed step: it caps the speed, applies torque around z scaled by
 * height and speed, and when the body nearly stops above a height line it swaps itself for an
 * explosion.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Mover : MonoBehaviour {

	private Rigidbody rb;
	public float rotationAngle;
	public float maxVelocity;
	public float rotatePower;
	private float heightLineMax = -4f;
	private float heightLineMin = -5.8f;

	public static Mover mover;
	public GameObject ExplosionP;

	void Awake()
	{
		mover = this;
	}
	// Use this for initialization
	void Start () 
	{
		rb = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void FixedUpdate()
	{
		rb.velocity = Vector2.ClampMagnitude(rb.velocity, maxVelocity); 

		Vector3 pos = transform.position;

		if(pos.y > heightLineMin)
		{
			// Deactivating the object stops FixedUpdate, so this runs once; the explosion copy is
			// destroyed 0.5 s later.
			if (rb.velocity.magnitude < 1 )
			{
				GameObject ExpPrefPlayer = Instantiate(ExplosionP,transform.position, transform.rotation);
				AudioController.PlaySound("poof");
				gameObject.SetActive(false);

				DOVirtual.DelayedCall(0.5f, () => Destroy(ExpPrefPlayer));
			}
		}

		// Example: at y -3 moving at 9 the torque factor is 1000; at y -4.5, or at speed exactly
		// 8, it falls to 50.
		if(transform.position.y>heightLineMax && rb.velocity.magnitude>8)
			rotatePower = 1000;
		else
			rotatePower = 50;
		
		rb.AddTorque(new Vector3(0, 0, rotationAngle) * rotatePower);
	}	

}
