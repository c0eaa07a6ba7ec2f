// Stand-ins for the ad SDKs: Google Mobile Ads (GoogleMobileAds.Api), Kidoz (KidozSDK), Unity Ads
// (UnityEngine.Advertisements) and the ad networks that Norvelix.Monetization wraps. No ad is served
// here: each prints what it would load or show.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public enum AdSize {
		SmartBanner
	}

	public enum AdPosition {
		Bottom
	}

	public static class MobileAds {
		internal static		string		m_appId;

		public static void Initialize(string appId)
		{
			m_appId = appId;
			MonoBehaviour.print("MobileAds initialised with app id '" + appId + "'");
		}
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public		string		Message;
	}

	/// <summary>
	/// A load succeeds when MobileAds has an app id and the unit id is not empty.
	/// </summary>
	public class BannerView {
		private		string			m_unitId;
		private		AdPosition		m_position;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public BannerView(string unitId, AdSize size, AdPosition position)
		{
			m_unitId = unitId;
			m_position = position;
		}

		public void LoadAd(AdRequest request)
		{
			if(string.IsNullOrEmpty(MobileAds.m_appId) || string.IsNullOrEmpty(m_unitId))
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "banner failed to load: app id or unit id missing" });
				return;
			}
			MonoBehaviour.print("banner '" + m_unitId + "' loaded at " + m_position);
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show()
		{
			MonoBehaviour.print("banner shown");
		}

		public void Hide()
		{
			MonoBehaviour.print("banner hidden");
		}
	}
}

namespace KidozSDK {
	public class Kidoz {
		private static		bool		m_initialised;

		/// <summary>
		/// The answer to init comes later: a handler added after an init with both ids is called
		/// with success; after an init with an id missing, never.
		/// </summary>
		public static event Action<string> initSuccess
		{
			add
			{
				if(m_initialised)
					value("success");
			}
			remove
			{
			}
		}

		public static void Create()
		{
		}

		public static void init(string publisherId, string securityToken)
		{
			m_initialised = !string.IsNullOrEmpty(publisherId) && !string.IsNullOrEmpty(securityToken);
			if(!m_initialised)
				MonoBehaviour.print("Kidoz init failed: publisher id or security token missing");
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static void Initialize(string gameId)
		{
			MonoBehaviour.print("Unity Ads initialised with game id '" + gameId + "'");
		}
	}
}

namespace Norvelix.Monetization {
	public class AdNetwork {
		public		int		m_showOrder;

		public AdNetwork(int showOrder)
		{
			m_showOrder = showOrder;
		}

		public void Show()
		{
			MonoBehaviour.print(GetType().Name + " shows an ad");
		}
	}

	public class FBAdsReward : AdNetwork {
		public FBAdsReward(AdData data, AdRewardManager manager) : base(data.m_showOrder)
		{
		}
	}

	public class UnityAdReward : AdNetwork {
		public UnityAdReward(int showOrder) : base(showOrder)
		{
		}
	}

	public class AdMobInterstitial : AdNetwork {
		public AdMobInterstitial(AdData data) : base(data.m_showOrder)
		{
		}
	}

	public class FBAdsInterstitial : AdNetwork {
		public FBAdsInterstitial(AdData data, AdInterstitialManager manager) : base(data.m_showOrder)
		{
		}
	}

	public class AppLovinInterstitial : AdNetwork {
		public AppLovinInterstitial(AdData data) : base(data.m_showOrder)
		{
		}
	}

	public class UnityAdInterstitial : AdNetwork {
		public UnityAdInterstitial(AdData data) : base(data.m_showOrder)
		{
		}
	}

	public class KidozInterstitial : AdNetwork {
		public KidozInterstitial(int showOrder) : base(showOrder)
		{
		}
	}
}
