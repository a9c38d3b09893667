using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public static PlayerController playerC;

	public GameObject shot;
	public float throwSpeed = 15f;
	bool canMove = true;

	void Awake()
	{
		playerC = this;
	}

	/// <summary>
	/// Throws the shot from this object's position toward the touched point, one shot in flight at a
	/// time; each throw takes an attempt.
	/// </summary>
	public void MySwipeDown(Vector2 point)
	{
		if (canMove && !shot.activeSelf)
		{
			Vector2 start = transform.position;
			shot.transform.position = start;
			shot.SetActive(true);
			shot.GetComponent<Rigidbody>().velocity = (point - start).normalized * throwSpeed;
			GameController.Instance.AttemptsMinus();
		}
	}

	public void StopPlayerMove()
	{
		canMove = false;
	}

	public void StartPlayerMove()
	{
		canMove = true;
	}
}
