// Stand-in for the Google Mobile Ads banner: keeps its unit, size and place, and logs what it is asked.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		string _AdUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			_AdUnitId = adUnitId;
			Log("created " + adSize + " at " + position);
		}

		public BannerView(string adUnitId, AdSize adSize, int x, int y)
		{
			_AdUnitId = adUnitId;
			Log("created " + adSize + " at " + x + "," + y);
		}

		public void LoadAd(AdRequest request) { Log("loaded"); }
		public void Show() { Log("shown"); }
		public void Hide() { Log("hidden"); }
		public void Destroy() { Log("destroyed"); }

		void Log(string what) { Debug.Log("BannerView " + _AdUnitId + " " + what); }
	}
}
