// Stand-in for the ad service's Unity API, written from this project's calls; it is not the SDK.
// No network and no ads: a BannerView only records whether it is shown, hidden or destroyed.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }

	public class BannerView
	{
		public bool shown;
		public bool destroyed;

		// The position is the game's own AdPosition (src/GoogleMobileAds), which this project can't see.
		public BannerView(string adUnitId, AdSize adSize, Enum position) { }

		public void LoadAd(AdRequest request) { }
		public void Show() => shown = true;
		public void Hide() => shown = false;
		public void Destroy() { shown = false; destroyed = true; }
	}
}
