/*
 * Creates one shared bottom banner on the first Start and loads it. Later instances reuse the
 * static BannerView, which other classes show and hide.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobBanner : MonoBehaviour 
{
    public static BannerView BannerView;

    void Start () 
	{
		if ( BannerView == null )
        {
            RequestBanner();
        }
	}
	
	private void RequestBanner()
    {
        BannerView = new BannerView(Define.ADMOB_FOOTER_ID , AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        BannerView.LoadAd(request);
	}
}
