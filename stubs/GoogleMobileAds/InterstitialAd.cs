// Stand-in for the Google Mobile Ads interstitial: a loaded ad shows once and is then closed, as a
// user would close it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		string _AdUnitId;
		bool _Loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { _AdUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			_Loaded = true;
			Log("loaded");
		}

		public void Show()
		{
			if (!_Loaded)
			{
				Log("not loaded, not shown");
				return;
			}
			_Loaded = false;
			Log("shown");
			Log("closed");
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}

		public void Destroy() { Log("destroyed"); }

		void Log(string what) { Debug.Log("InterstitialAd " + _AdUnitId + " " + what); }
	}
}
