/*
 * Holds a single Android flag, which the tests clear to expect no posting.
 */
using UnityEngine;

public class BuildingFor : MonoBehaviour
{
	public bool Android;
}
