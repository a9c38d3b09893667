using UnityEngine;

/// <summary>
/// The sets of figures that GameController plays through, in order.
/// </summary>
public class SpawnObjMass : MonoBehaviour
{
	public GameObject[] objMass;
}
