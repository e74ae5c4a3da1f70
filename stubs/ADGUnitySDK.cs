// Stand-in for the Ad Generation SDK: keeps the settings and the ad's state, and logs each call.
using UnityEngine;

public static class ADGUnitySDK
{
	public static string AndroidLocationID;
	public static string AdType;
	public static string Horizontal;
	public static string Vertical;
	public static int Width;
	public static int Height;
	public static float X;
	public static float Scale;
	public static int[] Margin;
	public static string MessageObjName;

	static bool _Init;

	public static void initADG()
	{
		_Init = true;
		Log("init " + AndroidLocationID + " " + AdType + " " + Width + "x" + Height + " x " + X + " scale " + Scale + " margin " + string.Join(",", Margin) + " at " + Horizontal + " " + Vertical + " -> " + MessageObjName);
	}
	public static void loadADG() { Log("load"); }
	public static void showADG() { Log("show"); }
	public static void hideADG() { Log("hide"); }
	public static void resumeADG() { Log("resume"); }
	public static void changeLocationADG(string horizontal, string vertical)
	{
		Horizontal = horizontal;
		Vertical = vertical;
		Log("location " + horizontal + " " + vertical);
	}
	public static void changeMarginADG(int[] margin)
	{
		Margin = margin;
		Log("margin " + string.Join(",", margin));
	}

	// Calls are taken once the ad is set up.
	public static bool canCallADG() { return _Init; }

	static void Log(string what) { Debug.Log("ADG " + what); }
}
