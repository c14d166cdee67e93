using UnityEngine;

//textmesh needed
public class HUDFPS : MonoBehaviour
{
	bool IsActive;
	
	public float updateInterval = 0.01f;
	private float accum; // FPS accumulated over the interval
	private int frames; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private float MinFps;
	//TextMesh
	private TextMesh TextMesh;
	
	void Start()
	{
		// Shown only when the FPSOnOff setting is 1; otherwise the object is destroyed.
		if(PlayerPrefs.GetInt("FPSOnOff") == 1)
		{
			IsActive = true;
		}
		else
		{
			IsActive = false;
			
			Destroy(gameObject);
		}
		
		TextMesh = GetComponent<TextMesh>();
		TextMesh.text = string.Empty; 
		
		timeleft = updateInterval;
		
		// Start value far above any real rate so the first reading always becomes the minimum.
		MinFps = 15000f;
	}
	
	void Update()
	{
		if(IsActive == true)
		{
			timeleft -= Time.deltaTime;
			// Sums scaled instant rates; while timeScale is 0 each frame adds 0 and lowers the
			// average.
			accum += Time.timeScale/Time.deltaTime;
			++frames;
			
			// Interval ended - update GUI text and start new interval
			if (timeleft <= 0.0)
			{
				// Average of per-frame rates over the interval, e.g. 3 frames at 60, 60 and 30
				// read as 50.
				float fps = accum / frames;
				
				if(fps < MinFps)
				{
					MinFps = fps;
				}
				
				TextMesh.text = System.String.Format("{0} FPS",(int)fps);
				
				
				
				// Below 10 is red, 10 to under 30 yellow, 30 and up green.
				if(fps < 10f)
				{
					TextMesh.color = Color.red;
				}
				else if(fps < 30f)
				{
					TextMesh.color = Color.yellow;
				}
				else
				{
					TextMesh.color = Color.green;
				}
				
				
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
				
				
			}
		}
	}
	
}
