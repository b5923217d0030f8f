// Stand-in for Google's mobile ads SDK (GoogleMobileAds.Api): no network; an ad loads at once and
// showing, hiding or destroying one prints a line.
using System;

#pragma warning disable CS0067 // nobody clicks an ad here, so no ad leaves the application

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) => Console.WriteLine("[ads] admob started");
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize("Banner"), MediumRectangle = new AdSize("MediumRectangle");
		readonly string name;

		AdSize(string name) => this.name = name;

		public override string ToString() => name;
	}

	public enum AdPosition { Top, BottomLeft }

	/// <summary>A loaded banner is visible until hidden.</summary>
	public class BannerView
	{
		readonly AdSize size;

		public BannerView(string adUnitId, AdSize size, AdPosition position) => this.size = size;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdLeavingApplication;

		public void LoadAd(AdRequest request)
		{
			Show();
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() => Console.WriteLine("[ads] banner " + size + " shown");
		public void Hide() => Console.WriteLine("[ads] banner " + size + " hidden");
		public void Destroy() => Console.WriteLine("[ads] banner " + size + " destroyed");
	}

	/// <summary>Shown, it is closed when the viewer returns, and is then no longer loaded.</summary>
	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public event EventHandler<EventArgs> OnAdLoaded, OnAdClosed, OnAdLeavingApplication;

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			Console.WriteLine("[ads] interstitial shown");
			loaded = false;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() => Console.WriteLine("[ads] interstitial destroyed");
	}
}
