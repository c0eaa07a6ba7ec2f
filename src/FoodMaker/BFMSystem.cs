/*
 * Connects the game's settings, audio and ad setup to the engine. StartSystem must run first,
 * because it gets the store, ad, persistence and audio systems from the engine, and every other
 * member uses those references. It restores the saved volumes and starts the gameplay track. When
 * IAP is on, it sets up the store and, unless everything is already unlocked, registers the
 * enabled rewarded and interstitial providers and loads a bottom banner. Scene changes then swap
 * the background tracks and add to the interstitial counter, until a successful purchase reaches
 * ReceiveMessage, which saves the unlock and hides the banner.
 */
using UnityEngine;
using Norvelix.Pretend;
using Norvelix.Core;
using Norvelix.GUI;
using Norvelix.Audio;
using Norvelix.Serialization;
using Norvelix.Monetization;

using GoogleMobileAds.Api;
using System;
using Norvelix.Generic;

namespace Dravatia.FoodMaker
{
    public class BFMSystem : PtdSystem
                                     ,IObserver<PostPurchaseSuccessEv>
    {
        
        #region PUBLIC MEMBERS
        [Header("IAP")]
        public bool m_iapOn;
        [ConditionalHide("m_iapOn", true)]
        public StoreProductData m_removeAdsProduct;

        [Header("More Games Link")]
        public string MoreAndroid1 = "https://play.google.com/store/apps/details?id=com.example.moregames&hl=en";
        public string MoreIOS1 = "https://itunes.apple.com/us/app/more-games/id000000000?mt=8";

        [Header("ADS")]
        [ConditionalHide("m_iapOn", true)]
        public KidozData m_kidozData;
        
        [Header("REWARDED")]
        [ConditionalHide("m_iapOn", true)]
        public RewardFBData m_rewardFb;
        [ConditionalHide("m_iapOn", true)]
        public UnityAdData m_rewardUnity;

        [Header("INTERSTITIAL")]
        [ConditionalHide("m_iapOn", true)]
        public int m_interstitialAdsFrequency = 3;
        [ConditionalHide("m_iapOn", true)]
        public InterstitialAdmobData m_interstitialAdmob;
        [ConditionalHide("m_iapOn", true)]
        public InterstitialFBData m_interstitialFacebook;
        [ConditionalHide("m_iapOn", true)]
        public InterstitialAppLovinData m_interstitialAppLovin;
        [ConditionalHide("m_iapOn", true)]
        public InterstitialKidozData m_interstitialKidoz;
        [ConditionalHide("m_iapOn", true)]
        public UnityAdData m_interstitialUnity;


        [Header("BANNER")]
        public BannerAdmobData m_bannerAdmob;
        /// <summary>
        /// Returns the Android link field on every platform; the iOS field is not read here.
        /// </summary>
        public string MoreGameLink
        {
            get
            {
                return MoreAndroid1;
            }
        }
        /// <summary>
        /// Does nothing until the banner's load callback has fired, which also covers runs where no
        /// banner was created because ads were off.
        /// </summary>
        public void ShowBanner(bool flag)
        {
            if (!m_bannerLoaded)
                return;
            if (flag)
                m_banner.Show();
            else
                m_banner.Hide();
        }

        public bool IsSoundOn
        {
            // Any volume above zero counts as on; the setter only ever writes 0 or 1, and saves it.
            get { return m_sfxManager.Volume > 0f; }
            set { m_sfxManager.Volume = m_ptdPersister.SoundVolume = value ? 1f : 0f; m_persisters.SaveAll(); }
        }
        /// <summary>
        /// Follows the same rule as IsSoundOn, applied to the background music volume.
        /// </summary>
        public bool IsBGMOn
        {
            get { return m_sfxManager.BGMVolume > 0f; }
            set { m_sfxManager.BGMVolume = m_ptdPersister.BGMVolume = value ? 1f : 0f; m_persisters.SaveAll(); }
        }
        /// <summary>
        /// With IAP off this returns false, so StartSystem sets up no ad providers at all; with IAP
        /// on it stays true until the remove-ads purchase sets IsAllUnlocked.
        /// </summary>
        public bool ShouldShowAds()
        {
            
            if (!m_iapOn || m_ptdPersister.IsAllUnlocked)
                return false;

            return true;
        }

        public void RestorePurchase()
        {
            m_store.RestorePurchase();
        }

        public string GetCurrentBGM()
        {
            return m_currentBGM;
        }
        // It is called from UI
        public void RemoveAds()
        {
            // The unlock itself is applied in ReceiveMessage, the observer that StartSystem
            // registers on the store's messenger.
            m_store.PurchaseProduct(m_removeAdsProduct.m_id);
        }
        public void IncrementAdCounter()
        {
            // m_interstitialManager is assigned only on the StartSystem path where ads should
            // show, and this call is gated by the same check.
            if (ShouldShowAds())
                m_interstitialManager.AddInterval();
        }

        #endregion
        #region PRIVATE MEMBERS

        /// <summary>
        /// OnChangeScene reads this to choose between one menu track for all scenes and separate
        /// menu and gameplay tracks.
        /// </summary>
        public bool m_isUsingOneBGM;

        // ads
        private AdSystem m_adsSystem;
        private AdInterstitialManager m_interstitialManager;
        // sfx
        private SfxManager m_sfxManager;
        private GamePersisters m_persisters;
        private PtdPersister m_ptdPersister;
        private StoreManager m_store;
        private BannerView m_banner;
        /// <summary>
        /// Set only by the banner's load callback; ShowBanner checks it so that a missing or
        /// unloaded banner is never touched.
        /// </summary>
        private bool m_bannerLoaded;
        // BGM
        private const string m_bgmMenu = "bg_kids_menu";
        private const string m_bgmGame = "bg_kids_gameplay";
        /// <summary>
        /// Updated only in OnChangeScene, at the moments a track is started there.
        /// </summary>
        private string m_currentBGM = string.Empty;

        #endregion


        // recieve remove ads message
        public void ReceiveMessage(PostPurchaseSuccessEv ev)
        {
            // Saved immediately so the unlock persists; after this, ShouldShowAds returns false
            // and the ad counters stop.
            m_ptdPersister.IsAllUnlocked = true;
            m_persisters.SaveAll();
            ShowBanner(false);
        }

        public override void StartSystem(CavEngine gameEngine)
        {
            base.StartSystem(gameEngine);
            m_store = gameEngine.GetSystem<StoreManager>();
            // Registering here is what lets purchase success events reach ReceiveMessage.
            m_store.Messenger.AddObserver(this);
            
            m_adsSystem = gameEngine.GetSystem<AdSystem>();
            m_persisters = gameEngine.GetSystem<GamePersisters>();
            m_ptdPersister = m_persisters.GetPersister<PtdPersister>();

            m_sfxManager = gameEngine.GetSystem<AudioSystem>().GetManager<SfxManager>();
            // Saved volumes are applied before any track starts, so a muted setting takes effect
            // from the first sound.
            m_sfxManager.Volume = m_ptdPersister.SoundVolume;
            m_sfxManager.BGMVolume = m_ptdPersister.BGMVolume;

            m_sfxManager.SetBGMName(m_bgmMenu, m_bgmGame);
            // Checked so that the gameplay track is not started a second time if it is already
            // playing.
            if(!m_sfxManager.IsSoundPlaying(m_bgmGame))
                m_sfxManager.PlaySound(m_bgmGame);

            if (m_iapOn)
            {
                if(!m_store.HasInitialized)
                {
                    print("init store");
                    // The remove-ads product is the only one the store is given.
                    m_store.InitStore(new StoreProductData[] { m_removeAdsProduct }, StoreType.Unity);
                }

                if (ShouldShowAds())
                {
                    AdRewardManager adReward = m_adsSystem.GetManager<AdRewardManager>();
                    if (m_rewardFb.m_shouldLoad)
                    {
                        adReward.Add(new FBAdsReward(m_rewardFb, adReward));
                    }

                    if (m_rewardUnity.m_shouldLoad)
                    {
                        // The Unity Ads SDK is initialised with the game ID before its reward
                        // provider is added.
                        UnityEngine.Advertisements.Advertisement.Initialize(m_rewardUnity.GameId);
                        adReward.Add(new UnityAdReward(m_rewardUnity.m_showOrder));
                    }

                    m_interstitialManager = m_adsSystem.GetManager<AdInterstitialManager>();
                    // Providers are added only on first initialisation, so a repeated StartSystem
                    // does not register them twice.
                    if (!m_interstitialManager.HasInitialized)
                    {
                        m_interstitialManager.Init(m_interstitialAdsFrequency);
                        if (m_interstitialAdmob.m_shouldLoad)
                        {
                            m_interstitialManager.Add(new AdMobInterstitial(m_interstitialAdmob));
                        }

                        if (m_interstitialFacebook.m_shouldLoad)
                        {
                            m_interstitialManager.Add(new FBAdsInterstitial(m_interstitialFacebook, m_interstitialManager));
                        }

                        if (m_interstitialAppLovin.m_shouldLoad)
                        {
                            m_interstitialManager.Add(new AppLovinInterstitial(m_interstitialAppLovin));
                        }

                        if (m_interstitialUnity.m_shouldLoad)
                        {
                            m_interstitialManager.Add(new UnityAdInterstitial(m_interstitialUnity));
                        }

                        if (m_kidozData.m_shouldLoad)
                        {
                            KidozSDK.Kidoz.Create();
                            KidozSDK.Kidoz.init(m_kidozData.m_publisherId, m_kidozData.m_securityToken);
                            // The Kidoz interstitial joins the manager only after the SDK reports
                            // success. Its show order comes from the interstitial data, while
                            // whether it loads at all depends on the Kidoz data.
                            KidozSDK.Kidoz.initSuccess += (string obj) =>
                            {
                                print("kidoz init success, init interstitial");
                                m_interstitialManager.Add(new KidozInterstitial(m_interstitialKidoz.m_showOrder));
                            };
                        }
                    }

                    MobileAds.Initialize(m_bannerAdmob.AppId.Trim());

                    AdRequest request = new AdRequest.Builder().Build();
                    m_banner = new BannerView(m_bannerAdmob.UnitId.Trim(),
                        AdSize.SmartBanner,
                        AdPosition.Bottom);
                    m_banner.OnAdLoaded += (sender,args)=> 
                    {
                        m_bannerLoaded = true;
                    };

                    m_banner.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs e) =>
                    {
                        // On failure only the message is printed; m_bannerLoaded stays false, so
                        // ShowBanner ignores every later call.
                        print(e.Message);
                    };

                    m_banner.LoadAd(request);
                }
            }
        }

        public override void OnChangeScene(int index)
        {
            base.OnChangeScene(index);
            // In single-track mode the menu track plays in every scene and is started only if
            // silent, so scene changes never restart it; the gameplay track from startup stops.
            if (m_isUsingOneBGM)
            {
                if(!m_sfxManager.IsSoundPlaying(m_bgmMenu))
                {
                    m_sfxManager.StopAudioByName(m_bgmGame);
                    m_sfxManager.PlaySound(m_bgmMenu);
                    m_currentBGM = m_bgmMenu;
                }
            }
            else
            {
                // Index 0 is treated as the menu, and PlaySound is called there on every entry
                // without a playing check. Other indexes keep a running gameplay track: for
                // example, going from scene 2 to scene 3 stops the already silent menu track and
                // leaves the gameplay track and m_currentBGM as they were.
                if (index == 0)
                {
                    m_sfxManager.StopAudioByName(m_bgmGame);
                    m_sfxManager.PlaySound(m_bgmMenu);
                    m_currentBGM = m_bgmMenu;
                }
                else
                {
                    m_sfxManager.StopAudioByName(m_bgmMenu);
                    if (!m_sfxManager.IsSoundPlaying(m_bgmGame))
                    {
                        m_sfxManager.PlaySound(m_bgmGame);
                        m_currentBGM = m_bgmGame;
                    }
                }
            }


            if (!ShouldShowAds())
                return;

            // Each scene change counts toward the interstitial frequency given to the manager in
            // StartSystem.
            m_interstitialManager.AddInterval();
        }


        public override bool CanOpenScene(string id)
        {
            // Any scene id may be opened.
            return true;
        }
        
    }
}
