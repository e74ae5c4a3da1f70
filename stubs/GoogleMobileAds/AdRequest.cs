// Stand-in for the Google Mobile Ads request, sizes and event arguments.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		string _Name;
		int _Width, _Height;

		AdSize(string name, int width, int height)
		{
			_Name = name;
			_Width = width;
			_Height = height;
		}

		public static readonly AdSize Banner = new AdSize("Banner", 320, 50);
		public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle", 300, 250);

		public override string ToString() { return _Name + " " + _Width + "x" + _Height; }
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
