/*
 * Collects static helpers: screen scaling against the base resolution, with ScalingHeightAspect
 * dividing y by the base aspect and multiplying by the device's. It also caches density and screen
 * scale from Plugins, shares one random generator, builds one-shot timers from the Timer
 * component, converts times to Unix milliseconds, and logs Google Analytics screens and events
 * inside a session opened and closed per call.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;


//***********************************************************************
//!<summary>小物屋</summary>
//***********************************************************************
public class Utility
{
	//***********************************************************************
	//!<summary>横スケール計算</summary>
	//!<param name="w">勝手な指定ピクセル値</param>
	//!<returns>可変後の解像度</returns>
	//***********************************************************************
	public static int ScalingWidth( int w )
	{
		//スケール計算
		float s = Resolution.width / Define.BASE_SCREEN_WIDTH;

		//整数で返す
		return (int)(s * w);
	}
	//***********************************************************************
	//!<summary>高さスケール計算</summary>
	//!<param name="h">勝手な指定ピクセル値</param>
	//!<returns>可変後の解像度</returns>
	//***********************************************************************
	public static int ScalingHeight( int h )
	{
		//スケール計算
		float s = Resolution.height / Define.BASE_SCREEN_HEIGHT;

		//整数で返す
		return (int)(s * h);
	}
	
	//*********************************************************************************
	//!<summary>高さスケールを考慮して補正したYを返す</summary>
	//!<param name="y">Y座標</param>
	//!<returns>補正後のY</returns>
	//*********************************************************************************
	public static float ScalingHeightAspect( float y )
	{
		//基準とする端末のアスペクト比
		float baseAspect = Define.BASE_SCREEN_HEIGHT / Define.BASE_SCREEN_WIDTH;

		//実機のアスペクト比を求める
		float screenAspect = (float)Resolution.height / (float)Resolution.width;

		//基準の端末のアスペクト比で正規化
		float rate = y / baseAspect;

		//実機のアスペクト比で補正して返す
		return rate * screenAspect;
	}


	/// <summary>
	/// 乱数計算用
	/// </summary>
	static System.Random _Random = new System.Random();
	/// <summary>
	/// Null until first requested; GetDensity and GetScreenScale query Plugins once and return the
	/// cached value afterwards.
	/// </summary>
	static float? _Density;
	static float? _ScreenScale;

	static DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);

	/// <summary>
	/// 何もしないメソッド
	/// </summary>
	public static void Nothing()
	{
	}

	public static float GetDensity()
	{
		if (!_Density.HasValue) {
			_Density = Plugins.GetDensity();
		}
		return _Density.Value;
	}

	public static float GetScreenScale()
	{
		if (!_ScreenScale.HasValue)
		{
			_ScreenScale = Plugins.GetScreenScale();
		}
		return _ScreenScale.Value;
	}


	/// <summary>
	/// end is exclusive: GetRandom(3) returns 0, 1 or 2.
	/// </summary>
	public static int GetRandom(int end)
	{
		return _Random.Next( end );
	}

	/// <summary>
	/// start is inclusive and end exclusive.
	/// </summary>
	public static int GetRandom(int start , int end)
	{
		return _Random.Next(start , end );
	}
	/// <summary>
	/// The Timer destroys this new GameObject after calling cb, so the caller keeps no reference.
	/// </summary>
	public static void SetTimer(float sec , Action cb )
	{
		GameObject obj = new GameObject();
		Timer timer = obj.AddComponent<Timer>();
		timer.Set(sec, cb);
	}

	/// <summary>
	/// Local or unspecified times are converted to UTC first; one second after the epoch gives
	/// 1000.
	/// </summary>
	public static long UnixMilliseconds(DateTime time)
	{
		DateTime universalTime = time.ToUniversalTime();
		return (long) (universalTime - UNIX_EPOCH).TotalMilliseconds;
	}

	/// <summary>
	/// 画面遷移取得用
	/// </summary>
	public static void AnalyticsScene(string name)
	{
		// Without a GoogleAnalyticsV4 instance the call does nothing.
		if (GoogleAnalyticsV4.instance != null)
		{
			GoogleAnalyticsV4.instance.StartSession();
			GoogleAnalyticsV4.instance.LogScreen(name);
			GoogleAnalyticsV4.instance.StopSession();
		}
	}

	public static void AnalyticsEvent(string category , string action , string label = "" , long value = 0)
	{
		if (GoogleAnalyticsV4.instance != null)
		{
			GoogleAnalyticsV4.instance.StartSession();
			GoogleAnalyticsV4.instance.LogEvent(category, action, label, value);
			GoogleAnalyticsV4.instance.StopSession();
		}
	}
}
