// Working replacement for the Norvelix framework's store and ads (Norvelix.Monetization): the store
// that sells through the billing stand-in, and the managers that keep the ad networks in show order.
using System;
using System.Collections.Generic;
using UnityEngine;
using Norvelix.Core;
using Norvelix.Generic;

namespace Norvelix.Monetization {
	public enum StoreType {
		Unity
	}

	[Serializable]
	public class StoreProductData {
		public		string		m_id;
	}

	public class PostPurchaseSuccessEv {
	}

	public class StoreManager : PtdSystem {
		private		AppStoreBilling			m_billing;
		private		StoreProductData[]		m_products;

		public StoreManager(AppStoreBilling billing)
		{
			m_billing = billing;
		}

		public Messenger Messenger { get; } = new Messenger();

		public bool HasInitialized { get; private set; }

		public void InitStore(StoreProductData[] products, StoreType storeType)
		{
			m_products = products;
			HasInitialized = true;
		}

		public void PurchaseProduct(string id)
		{
			if(!HasInitialized)
				print("purchase of " + id + " failed: the store is not initialised");
			else if(!Array.Exists(m_products, product => product.m_id == id))
				print("purchase of " + id + " failed: the store does not hold it");
			else if(!Deliver(id))
				print("purchase of " + id + " ended unpaid");
		}

		public void RestorePurchase()
		{
			if(!HasInitialized)
				print("restore failed: the store is not initialised");
			else if(Array.FindAll(m_products, product => Deliver(product.m_id)).Length == 0)
				print("restore ended with nothing bought");
		}

		private bool Deliver(string id)
		{
			if(!m_billing.IsPaid(id))
				return false;
			print("purchase of " + id + " succeeded");
			Messenger.SendMessage(new PostPurchaseSuccessEv());
			return true;
		}
	}

	[Serializable]
	public class AdData {
		public		bool		m_shouldLoad;
		public		int			m_showOrder;
	}

	[Serializable]
	public class KidozData : AdData {
		public		string		m_publisherId;
		public		string		m_securityToken;
	}

	[Serializable]
	public class UnityAdData : AdData {
		public		string		GameId;
	}

	[Serializable]
	public class RewardFBData : AdData {
	}

	[Serializable]
	public class InterstitialAdmobData : AdData {
	}

	[Serializable]
	public class InterstitialFBData : AdData {
	}

	[Serializable]
	public class InterstitialAppLovinData : AdData {
	}

	[Serializable]
	public class InterstitialKidozData : AdData {
	}

	[Serializable]
	public class BannerAdmobData {
		public		string		AppId;
		public		string		UnitId;
	}

	public class AdSystem : PtdManagerSystem {
		public AdSystem() : base(new AdRewardManager(), new AdInterstitialManager())
		{
		}
	}

	/// <summary>
	/// Keeps its networks in show order; one that joins later takes its place in the order.
	/// </summary>
	public class AdManager {
		protected	List<AdNetwork>		m_ads = new List<AdNetwork>();

		public void Add(AdNetwork ad)
		{
			int index = m_ads.FindIndex(other => other.m_showOrder > ad.m_showOrder);
			m_ads.Insert(index < 0 ? m_ads.Count : index, ad);
			MonoBehaviour.print(ad.GetType().Name + " joins " + GetType().Name);
		}
	}

	public class AdRewardManager : AdManager {
	}

	/// <summary>
	/// Every frequency-th interval shows the next interstitial of the rotation.
	/// </summary>
	public class AdInterstitialManager : AdManager {
		private		int		m_frequency;
		private		int		m_intervals;
		private		int		m_shown;

		public bool HasInitialized { get; private set; }

		public void Init(int frequency)
		{
			m_frequency = frequency;
			HasInitialized = true;
		}

		public void AddInterval()
		{
			m_intervals ++;
			if(m_intervals % m_frequency == 0 && m_ads.Count > 0)
			{
				m_ads[m_shown % m_ads.Count].Show();
				m_shown ++;
			}
		}
	}
}
