/*
 * Starts the engine against a save folder reused within each test, so a later start with a new
 * system reads what an earlier one saved. The tests check volumes, scene music, menu buttons,
 * purchases and ad setup through the lines the libraries print to the console. Start returns the
 * startup output. Menu starts a fresh engine and takes the menu from a new MenuScene. Load
 * captures what loading each named scene in turn prints.
 */
using System.Linq;
using UnityEngine.SceneManagement;
using Norvelix.Core;
using Norvelix.Monetization;
using Dravatia.FoodMaker;
using Dravatia.FoodMaker.Example;
using Xunit;

public class SystemTests {
	private		BFMSystem		m_system = Game.NewSystem();
	/// <summary>
	/// Each test instance gets its own folder, so restarts inside one test share saves while
	/// separate tests don't.
	/// </summary>
	private		string			m_saveFolder = Run.NewFolder();

	private string Start(AppStoreBilling billing = null)
	{
		return Run.Output(() => Run.Engine(m_system, m_saveFolder, billing));
	}

	private BFMMenu Menu()
	{
		return new MenuScene(Run.Engine(m_system, m_saveFolder)).m_menu;
	}

	private static string Load(params string[] scenes)
	{
		// Scenes load in the given order, one LoadScene call each, and their output is joined in
		// one string.
		return Run.Output(() => scenes.ToList().ForEach(SceneManager.LoadScene));
	}

	[Fact]
	public void ToggledVolumesAreSavedAndAppliedBeforeTheMusicAtRestart()
	{
		BFMMenu menu = Menu();
		Assert.False(menu.m_soundOffBtn.activeSelf || menu.m_BGMOffBtn.activeSelf);
		menu.ToggleSound();
		menu.ToggleBGM();
		Assert.True(menu.m_soundOffBtn.activeSelf && menu.m_BGMOffBtn.activeSelf);

		// A new system shows the toggles came from the save: the music starts at volume 0 and both
		// off buttons show again.
		m_system = Game.NewSystem();
		Assert.Contains("play bg_kids_gameplay at volume 0", Start());
		Assert.False(m_system.IsSoundOn);
		menu = Menu();
		Assert.True(menu.m_soundOffBtn.activeSelf && menu.m_BGMOffBtn.activeSelf);
	}

	[Fact]
	public void SceneChangesPlayTheMenuTrackOnlyInTheMenu()
	{
		// With the store off no ad lines mix into the output, so each load's text can be matched
		// whole. Reloading play changes no music.
		m_system.m_iapOn = false;
		Start();
		Assert.Equal("load scene menu\nstop bg_kids_gameplay\nplay bg_kids_menu at volume 1\n", Load("menu"));
		Assert.Equal("load scene play\nstop bg_kids_menu\nplay bg_kids_gameplay at volume 1\n", Load("play"));
		Assert.Equal("load scene play\n", Load("play"));
		Assert.Equal("bg_kids_gameplay", m_system.GetCurrentBGM());
	}

	[Fact]
	public void OneBGMPlaysTheMenuTrackEverywhereWithoutRestart()
	{
		// With one track, the first play load still swaps to the menu track, and after that no
		// scene change touches the music.
		m_system.m_isUsingOneBGM = true;
		Start();
		Assert.Equal("load scene play\nstop bg_kids_gameplay\nplay bg_kids_menu at volume 1\n", Load("play"));
		Assert.Equal("load scene menu\n", Load("menu"));
		Assert.Equal("bg_kids_menu", m_system.GetCurrentBGM());
	}

	[Fact]
	public void MenuButtonsOpenThePlaySceneAndTheStoreAddress()
	{
		BFMMenu menu = Menu();
		Assert.All(menu.m_storeBtns, button => Assert.True(button.activeSelf));
		Load("menu");
		Assert.Contains("load scene play", Run.Output(menu.ToGame));
		Assert.Equal("bg_kids_gameplay", m_system.GetCurrentBGM());
		// An unknown scene name only prints the build-settings error.
		menu.m_defaultPlayScene = "bonus";
		Assert.Equal("Scene 'bonus' couldn't be loaded because it has not been added to the build settings\n", Run.Output(menu.ToGame));
		Assert.Equal("open url " + menu.MoreAndroid1 + "\n", Run.Output(menu.OnMoreGames1));
	}

	[Fact]
	public void UnpaidPurchaseAndRestoreBuyNothing()
	{
		BFMMenu menu = Menu();
		// Unpaid billing leaves ads on after both a purchase and a restore.
		Assert.Equal("purchase of removeads ended unpaid\n", Run.Output(menu.RemoveAds));
		Assert.Equal("restore ended with nothing bought\n", Run.Output(menu.RestorePurchase));
		Assert.True(m_system.ShouldShowAds());
	}

	[Fact]
	public void PaidPurchaseUnlocksSavesAndHidesTheBanner()
	{
		AppStoreBilling billing = new AppStoreBilling();
		billing.MarkPaid("removeads");
		Start(billing);
		// After a paid purchase, a restart prints only the music and store lines with no ad setup,
		// and later loads show no interstitials.
		Assert.Contains("banner hidden", Run.Output(m_system.RemoveAds));
		Assert.False(m_system.ShouldShowAds());

		m_system = Game.NewSystem();
		Assert.Equal("play bg_kids_gameplay at volume 1\ninit store\n", Start(billing));
		Assert.DoesNotContain("shows an ad", Load("menu", "play", "menu"));
		Assert.Contains("purchase of removeads succeeded", Run.Output(m_system.RestorePurchase));
	}

	[Fact]
	public void WithTheStoreOffNoAdsAreSetUpAndPurchasesFail()
	{
		m_system.m_iapOn = false;
		BFMMenu menu = Menu();
		// With the store off, every store button is hidden, purchases fail and loads show no
		// interstitials.
		Assert.DoesNotContain(menu.m_storeBtns, button => button.activeSelf);
		Assert.Equal("purchase of removeads failed: the store is not initialised\n", Run.Output(menu.RemoveAds));
		Assert.DoesNotContain("shows an ad", Load("menu", "play", "menu"));
	}

	[Fact]
	public void StartSetsUpEachNetworkThatShouldLoadAndTheBanner()
	{
		string started = Start();
		Assert.Contains("FBAdsReward joins AdRewardManager", started);
		// Unity Ads' reward joins right after Unity Ads initialises, and AppLovin isn't set up.
		Assert.Contains("Unity Ads initialised with game id 'unity-game'\nUnityAdReward joins AdRewardManager", started);
		Assert.DoesNotContain("AppLovin", started);
		Assert.Contains("MobileAds initialised with app id 'admob-app'", started);
		Assert.Contains("banner 'admob-banner' loaded at Bottom", started);
		Assert.Equal("banner shown\n", Run.Output(() => m_system.ShowBanner(true)));
	}

	[Fact]
	public void InterstitialsRotateInShowOrderEveryFrequencythInterval()
	{
		m_system.m_interstitialAdsFrequency = 2;
		Start();
		// Ten loads at frequency 2 give five ads, one every second load, cycling through four
		// networks and back to the first.
		string shown = Load("menu", "play", "menu", "play", "menu", "play", "menu", "play", "menu", "play");
		string[] networks = shown.Split('\n').Where(line => line.EndsWith(" shows an ad")).ToArray();
		Assert.Equal(new[] { "FBAdsInterstitial", "KidozInterstitial", "AdMobInterstitial", "UnityAdInterstitial", "FBAdsInterstitial" }.Select(name => name + " shows an ad"), networks);
	}

	[Fact]
	public void KidozWithoutATokenNeverJoins()
	{
		// With the token cleared, Kidoz fails to start and its interstitial never joins.
		m_system.m_kidozData.m_securityToken = "";
		string started = Start();
		Assert.Contains("Kidoz init failed", started);
		Assert.DoesNotContain("KidozInterstitial", started);
	}

	[Fact]
	public void BannerWithAnEmptyUnitIdFailsAndIsNeverShown()
	{
		// A blank unit id makes the banner fail to load, and later show requests print nothing.
		m_system.m_bannerAdmob.UnitId = " ";
		Assert.Contains("banner failed to load", Start());
		Assert.Equal("", Run.Output(() => m_system.ShowBanner(true)));
	}
}
