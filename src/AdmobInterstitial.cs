/*
 * Loads an interstitial ad through an Android Java plugin object created in Awake, then polls that
 * object every frame and shows the ad once it reports loaded, with CanDisplay acting as a one-shot
 * latch.
 */
using UnityEngine;

[System.Serializable]
public class AdmobInterstitial : MonoBehaviour
{

	static AdmobInterstitial s_Controller;
	public static string InterUnit_Id = "ca-app-pub-0000000000000000/0000000000";
	static AndroidJavaObject jo;
	static int iTime;


	public bool CanDisplay = true;

	void Awake()
	{
		s_Controller = this;

		jo = new AndroidJavaObject ("com.example.googleplayplugin.playads");

		jo.Call ("playintads", InterUnit_Id);

	}

	// Update is called once per frame
	void Update ()
	{
		if (jo.Call<bool> ("isInterstitialLoaded") != false && CanDisplay != false) 
		{

			// Cleared before the display call so that later frames skip it even while the plugin
			// still reports a loaded ad; setting it true again allows one more display.
			CanDisplay = false;

			jo.Call ("displayInterstitial");

		}


	}


}
