// Unity's part of the start: Unity would load the game's scenes and set their inspector fields;
// here the menu and play scenes are built in code, and the engine is made with the framework's
// systems and the game system.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Norvelix.Core;
using Norvelix.Pretend;
using Norvelix.Audio;
using Norvelix.Serialization;
using Norvelix.Monetization;
using Dravatia.IceCream;

namespace Dravatia.FoodMaker.Example {
	public static class Game {
		public static		string[]		m_buildScenes = { "menu", "play" };

		public static CavEngine StartEngine(BFMSystem system, string saveFolder, AppStoreBilling billing)
		{
			SceneManager.m_buildScenes = m_buildScenes;
			CavEngine engine = new CavEngine(new GamePersisters(saveFolder), new AudioSystem(), new StoreManager(billing), new AdSystem(), system);
			engine.StartEngine();
			return engine;
		}

		/// <summary>
		/// The game system as its inspector sets it: store and ads on, three interstitial networks
		/// besides Kidoz, both rewarded ads, and ids with stray spaces.
		/// </summary>
		public static BFMSystem NewSystem()
		{
			return new BFMSystem {
				m_iapOn = true,
				m_removeAdsProduct = new StoreProductData { m_id = "removeads" },
				m_kidozData = new KidozData { m_shouldLoad = true, m_publisherId = "kidoz-publisher", m_securityToken = "kidoz-token" },
				m_rewardFb = new RewardFBData { m_shouldLoad = true },
				m_rewardUnity = new UnityAdData { m_shouldLoad = true, GameId = "unity-game", m_showOrder = 1 },
				m_interstitialAdmob = new InterstitialAdmobData { m_shouldLoad = true, m_showOrder = 3 },
				m_interstitialFacebook = new InterstitialFBData { m_shouldLoad = true, m_showOrder = 1 },
				m_interstitialAppLovin = new InterstitialAppLovinData(),
				m_interstitialKidoz = new InterstitialKidozData { m_showOrder = 2 },
				m_interstitialUnity = new UnityAdData { m_shouldLoad = true, GameId = "unity-game", m_showOrder = 4 },
				m_bannerAdmob = new BannerAdmobData { AppId = " admob-app ", UnitId = " admob-banner " },
			};
		}

		public static RectTransform Area(string name, float x, float y, Transform parent = null)
		{
			RectTransform rt = (RectTransform)new GameObject(name).transform;
			rt.SetParent(parent);
			rt.anchoredPosition = new Vector2(x, y);
			rt.sizeDelta = new Vector2(100, 100);
			return rt;
		}
	}

	public class MenuScene {
		public		SceneStarter		m_starter;
		public		BFMMenu				m_menu;

		public MenuScene(CavEngine engine)
		{
			m_menu = new GameObject("menu").AddComponent<BFMMenu>();
			m_menu.m_soundOffBtn = new GameObject("sound off");
			m_menu.m_BGMOffBtn = new GameObject("music off");
			m_menu.m_storeBtns = new GameObject[] { new GameObject("remove ads"), new GameObject("restore") };
			m_menu.m_defaultPlayScene = "play";

			m_starter = new GameObject("menu scene").AddComponent<SceneStarter>();
			m_starter.m_sceneControllers.Add(m_menu);
			m_starter.StartScene(engine);
		}
	}

	/// <summary>
	/// The scoop starts at the origin; the chocolate tub is 300 to its right, the vanilla tub 600,
	/// and the cone 300 below it. Pressing the panel enables the mask; a finished fill disables it.
	/// </summary>
	public class PlayScene {
		public		SceneStarter		m_starter;
		public		BFMPopsicle			m_popsicle;
		public		BFMScoop			m_scoop;
		public		RectMask2D			m_mask;
		public		BFMMaskEnable		m_maskEnable;
		public		BFMAdCounter		m_adCounter;

		public PlayScene(CavEngine engine, bool useMultipleScoopArea)
		{
			m_popsicle = new GameObject("popsicle").AddComponent<BFMPopsicle>();
			m_popsicle.m_pixelSprite = new Sprite();

			m_scoop = new GameObject("scoop").AddComponent<BFMScoop>();
			m_scoop.m_myArea = Game.Area("scoop area", 0, 0, m_scoop.transform);
			m_scoop.m_scoopArea = Game.Area("chocolate", 300, 0);
			m_scoop.m_useMultipleScoopArea = useMultipleScoopArea;
			m_scoop.m_scoopAreas = new List<RectTransform> { m_scoop.m_scoopArea, Game.Area("vanilla", 600, 0) };
			m_scoop.m_pourArea = Game.Area("cone", 0, -300);
			m_scoop.m_scoopEv = new BaseSenderEv("scoop", "ev_scoop");
			m_scoop.m_scoopTargetNameEv = new BaseSenderEv("scoop", "ev_target_");
			m_scoop.m_pourEv = new BaseSenderEv("scoop", "ev_pour");
			m_scoop.m_endDragEv = new BaseSenderEv("scoop", "ev_drag_end");
			m_scoop.m_doneEv = new BaseSenderEv("scoop", "ev_done");
			m_scoop.m_maxCount = 2;

			m_mask = new GameObject("mask").AddComponent<RectMask2D>();
			m_mask.enabled = false;
			m_maskEnable = new GameObject("mask switch").AddComponent<BFMMaskEnable>();
			m_maskEnable.m_maskActivatorEvs = new BFMMaskEnable.MaskEnableEvent[] {
				new BFMMaskEnable.MaskEnableEvent { m_senderId = "icepanel", m_eventId = "ev_panel_press", m_mask = m_mask, m_flag = true },
				new BFMMaskEnable.MaskEnableEvent { m_senderId = "selectedshape", m_eventId = "ev_fill_done", m_mask = m_mask, m_flag = false },
			};

			m_adCounter = new GameObject("ad counter").AddComponent<BFMAdCounter>();
			m_adCounter.m_incrementEvs = new BaseReceiverEv[] {
				new BaseReceiverEv { m_senderId = "selectedshape", m_eventId = "ev_fill_done" },
				new BaseReceiverEv { m_senderId = "scoop", m_eventId = "ev_done" },
			};

			m_starter = new GameObject("play scene").AddComponent<SceneStarter>();
			m_starter.m_components.AddRange(new IComponent[] { m_popsicle, m_scoop, m_maskEnable, m_adCounter });
			m_starter.StartScene(engine);
		}
	}
}
