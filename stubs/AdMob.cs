// Stand-in for the AdMob ad service component: loads and shows interstitials without drawing any.
using UnityEngine;

public class AdMob : MonoBehaviour
{
	public string LoadedInterstitial;
	public int ShownInterstitials;

	public void PreloadInterstitialAd(string Placement)
	{
		LoadedInterstitial = Placement;
	}

	public void Show_AdMob_Interstisials()
	{
		if(LoadedInterstitial != null)
		{
			ShownInterstitials++;
			LoadedInterstitial = null;
		}
	}
}
