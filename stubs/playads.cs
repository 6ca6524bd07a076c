// Stand-in for the Android ad plug-in com.example.googleplayplugin.playads: there is no ad service here.
// A requested advert counts as loaded at once; showing it prints one line and uses it up.
using System;

namespace com.example.googleplayplugin
{
	public class playads
	{
		bool loaded;

		public void playintads(string unitId)
		{
			loaded = true;
			Console.WriteLine("advert requested: " + unitId);
		}

		public bool isInterstitialLoaded() => loaded;

		public void displayInterstitial()
		{
			loaded = false;
			Console.WriteLine("advert shown");
		}
	}
}
