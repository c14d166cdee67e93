/*
 * Toggles the renderer whenever Tempo seconds of frame time build up.
 */
using UnityEngine;

public class Bipper : MonoBehaviour
{
	public float Tempo;
	
	private float Elapsed;
	
	void Update()
	{
		Elapsed += Time.deltaTime;
		
		if(Elapsed >= Tempo)
		{
			Elapsed = 0f;
			renderer.enabled = !renderer.enabled;
		}
	}
}
