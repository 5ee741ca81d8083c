// Stand-in for the AdMob ad service (banner and interstitial): it shows no ad, it only prints
// that one would show.
using UnityEngine;

public class AdmobMIRETRA
{
	public static void _showBanner()
	{
		Engine.Log("[ad] a banner would show");
	}
}

public class AdmobMIRETRA_Interstitial
{
	static AdmobMIRETRA_Interstitial instance;

	public static AdmobMIRETRA_Interstitial _get()
	{
		if (instance == null)
		{
			instance = new AdmobMIRETRA_Interstitial();
			Engine.Log("[ad] an interstitial would load");
		}
		return instance;
	}

	public static void _showInterstitialImmediately()
	{
		Engine.Log("[ad] an interstitial would show");
	}
}
