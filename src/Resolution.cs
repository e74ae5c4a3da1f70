/*
 * Exposes the current screen width and height as static properties.
 */
using UnityEngine;

public class Resolution
{
	//! 静的プロパティ.
	public static int width {
		get {
			return Screen.width;
		}
	}
	public static int height {
		get {
			return Screen.height;
		}
	}

	public static void SetScreenSize()
	{

	}
}
