/*
 * Writes Score as text into this object's TextMesh every frame.
 */
using UnityEngine;

public class GatesCounter : MonoBehaviour
{
	public int Score;
	
	void Update()
	{
		GetComponent<TextMesh>().text = Score.ToString();
	}
}
