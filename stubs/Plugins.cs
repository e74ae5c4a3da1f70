// Stand-in for the game's native plug-in: screen values from the screen, dialogs logged.
using UnityEngine;

public static class Plugins
{
	// A phone 360 dp wide.
	const float WidthDp = 360.0f;

	public static float GetDensity() { return Screen.width / WidthDp; }
	public static float GetScreenScale() { return Screen.width / WidthDp; }

	// The dialog's answer comes back as SendMessage(method, "0" or "1") to the object.
	public static void ShowAlert(string title, string message, string cancel, string decide, string objectName, string methodName)
	{
		Debug.Log("Alert " + message + " [" + decide + "] [" + cancel + "] -> " + objectName + "." + methodName);
	}

	public static void ShowReviewAndPlusOne(string message, string yes, string no)
	{
		Debug.Log("Review " + message + " [" + yes + "] [" + no + "]");
	}
}
