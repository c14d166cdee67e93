using UnityEngine;

public class Chrono : MonoBehaviour
{
	public bool TimerOn;
	public string TimerResult;
	
	private float Elapsed;
	private TextMesh TextMesh;
	private FunctionsGenerals Func;
	
	void Start()
	{
		TextMesh = GetComponent<TextMesh>();
		Func = gameObject.AddComponent("FunctionsGenerals") as FunctionsGenerals;
	}
	
	void Update()
	{
		if(TimerOn == true)
		{
			Elapsed += Time.deltaTime;
		}
		
		TimerResult = Func.Time2Screen(ScoreTime());
		TextMesh.text = TimerResult;
	}
	
	/// <summary>
	/// The time counted so far, in hundredths of a second.
	/// </summary>
	public int ScoreTime()
	{
		return (int)(Elapsed * 100f);
	}
}
