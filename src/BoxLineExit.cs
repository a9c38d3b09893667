/*
 * Registers the latest instance statically so boxes can test whether a point lies outside its
 * polygon.
 */
using UnityEngine;

public class BoxLineExit : MonoBehaviour {

	public static BoxLineExit boxL;
	public PolygonCollider2D poligC;

	void Awake()
	{
		boxL = this;
	}

	public bool CheckBoxOut(Vector2 boxPos)
	{
		return !poligC.OverlapPoint(boxPos);
	}
}
