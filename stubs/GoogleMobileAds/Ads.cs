// Ad stand-in (GoogleMobileAds.Api, the ad library): no ad is fetched. A banner keeps its request and
// whether it is hidden or destroyed. AdPosition and Gender are the library's enums already in src/;
// the stand-in takes them as System.Enum, since this project cannot see src/.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public Enum gender;
		public readonly List<string> keywords = new List<string>();

		public class Builder
		{
			private readonly AdRequest request = new AdRequest();
			public Builder SetGender(Enum gender) { request.gender = gender; return this; }
			public Builder AddKeyword(string keyword) { request.keywords.Add(keyword); return this; }
			public AdRequest Build() { return request; }
		}
	}

	public class BannerView
	{
		public readonly string adUnitId;
		public readonly Enum position;
		public AdRequest request { get; private set; }
		public bool hidden { get; private set; }
		public bool destroyed { get; private set; }
		public BannerView(string adUnitId, AdSize adSize, Enum position) { this.adUnitId = adUnitId; this.position = position; }
		public void LoadAd(AdRequest request) { this.request = request; }
		public void Hide() { hidden = true; }
		public void Destroy() { destroyed = true; }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}
}
