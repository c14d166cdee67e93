using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a black overlay: Alpha 1 is black, 0 is the clear view.
/// </summary>
public class Transitions : MonoBehaviour
{
	public float Alpha;
	private float FadeSpeed;
	
	public void TransitionIn(float Seconds)
	{
		Alpha = 1f;
		FadeSpeed = -1f / Seconds;
	}
	
	public IEnumerator LoadLevel(string Level, int Seconds, bool Flag)
	{
		FadeSpeed = 1f / Seconds;
		yield return new WaitForSeconds(Seconds);
		Application.LoadLevel(Level);
	}
	
	void Update()
	{
		Alpha = Mathf.Clamp01(Alpha + FadeSpeed * Time.deltaTime);
	}
}
