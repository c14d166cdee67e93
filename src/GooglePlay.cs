/*
 * At startup, records the plugin version string and restarts the Google Play connection by
 * disconnecting, then connecting again.
 */
using UnityEngine;


public class GooglePlay : MonoBehaviour
{
	public string AndroidNativeVersion;
	public string ProcessLoginSceneName;
	
	public TextMesh PlayerName;
	
	void Start ()
	{
		AndroidNativeVersion = "4.7";
			
		SA_Singleton<GooglePlayConnection>.instance.disconnect();
		SA_Singleton<GooglePlayConnection>.instance.connect();
	}
	
	
	void OnLevelWasLoaded(int level) 
	{
		
	}
	
	void FixedUpdate()
	{
		
	}

	
}
