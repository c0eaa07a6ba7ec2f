// The example: does Unity's part (builds each scene as it loads, presses buttons, drags, passes
// frames) and prints what the game does.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Norvelix.Core;
using Norvelix.Pretend;
using Norvelix.UI;
using Norvelix.Monetization;

namespace Dravatia.FoodMaker.Example {
	/// <summary>
	/// Drives the whole game on one thread with no frame loop. Main wipes the save folder, starts
	/// the engine, and hooks scene loading so that each load builds a MenuScene or PlayScene and
	/// stores it in a local. Because the SceneManager here runs that hook inside LoadScene, a scene
	/// object can be used on the very next line. The helpers then act on the current PlayScene:
	/// Press broadcasts events through its starter, Frames advances time and prints the popsicle's
	/// layers, and Drag moves the scoop.
	/// </summary>
	public static class Program {
		private static void Say(string text)
		{
			Console.WriteLine("-- " + text);
		}

		public static void Press(PlayScene play, string senderId, string eventId)
		{
			play.m_starter.BroadcastEvent(new BaseSenderEv(senderId, eventId));
		}

		public static void Frames(PlayScene play, int count)
		{
			// Each pass is a 0.5-second frame, so Frames(play, 6) advances the scene by 3 seconds,
			// matching the 3-second panel press in Main.
			for(int i=0; i<count; i++)
			{
				play.m_starter.UpdateScene(0.5f);
			}
			Transform popsicle = play.m_popsicle.transform;
			for(int i=0; i<popsicle.childCount; i++)
			{
				// The cast holds because every GameObject here is made with a RectTransform. A
				// layer's bottom is its anchored y and its top adds the height, so y 10 with
				// height 40 prints bottom 10, top 50.
				RectTransform fill = (RectTransform)popsicle.GetChild(i);
				Color32 c = fill.GetComponent<UnityEngine.UI.Image>().color;
				Say("layer " + i + ": bottom " + fill.Y() + ", top " + (fill.Y() + fill.Height()) + ", width " + fill.Width() + ", color " + c.r + "," + c.g + "," + c.b + "," + c.a);
			}
		}

		public static void Drag(PlayScene play, float x, float y)
		{
			Say("drag the scoop by " + x + "," + y);
			play.m_scoop.OnSwiping(new SwipeEventData(new Vector2(x, y)));
			play.m_scoop.OnEndSwipe(new SwipeEventData(new Vector2(0, 0)));
		}

		public static void Main()
		{
			// Starting with no folder means the first engine finds no saved JSON, and the restart
			// at the end sees only what this run wrote.
			string saveFolder = Path.Combine(Path.GetTempPath(), "foodmaker-example");
			if(Directory.Exists(saveFolder))
			{
				Directory.Delete(saveFolder, true);
			}

			Say("start the engine");
			BFMSystem system = Game.NewSystem();
			CavEngine engine = Game.StartEngine(system, saveFolder, new AppStoreBilling());
			MenuScene menuScene = null;
			PlayScene play = null;
			// This handler is added after StartEngine subscribed the engine, so each load reaches
			// the systems' OnChangeScene before the scene is built. Index 0 is menu in the build
			// list, and any other index is play.
			SceneManager.sceneLoaded += index =>
			{
				if(index == 0)
					menuScene = new MenuScene(engine);
				else
					play = new PlayScene(engine, true);
			};

			SceneManager.LoadScene("menu");
			BFMMenu menu = menuScene.m_menu;
			Say("menu started: music " + system.GetCurrentBGM() + ", sound off button shown " + menu.m_soundOffBtn.activeSelf + ", music off button shown " + menu.m_BGMOffBtn.activeSelf + ", store buttons shown " + menu.m_storeBtns[0].activeSelf);
			Say("press sound, then music twice");
			menu.ToggleSound();
			menu.ToggleBGM();
			menu.ToggleBGM();
			Say("sound on " + system.IsSoundOn + ", sound off button shown " + menu.m_soundOffBtn.activeSelf + ", music on " + system.IsBGMOn + ", music off button shown " + menu.m_BGMOffBtn.activeSelf);
			Say("press remove ads, then restore");
			menu.RemoveAds();
			menu.RestorePurchase();
			Say("ads still due " + system.ShouldShowAds() + "; press more games");
			menu.OnMoreGames1();
			Say("show the banner");
			system.ShowBanner(true);

			Say("go to the game");
			menu.ToGame();
			Say("music " + system.GetCurrentBGM());

			Say("pick flavor 3 (the flavor button itself is no flavor), press the panel for 3 seconds");
			Press(play, "flavor3", "flavor3");
			Press(play, "buttonflavor", "flavor7");
			Press(play, "icepanel", "ev_panel_press");
			Say("mask enabled " + play.m_mask.enabled);
			Frames(play, 6);
			Press(play, "icepanel", "ev_panel_release");
			Frames(play, 2);
			Say("pick flavor 5 and press until the fill is locked, then release");
			Press(play, "flavor5", "flavor5");
			Press(play, "icepanel", "ev_panel_press");
			Frames(play, 9);
			Press(play, "icepanel", "ev_panel_release");
			Frames(play, 2);
			Say("mask enabled " + play.m_mask.enabled);

			Say("scoop chocolate and vanilla into the cone");
			Drag(play, 300, 0);
			Drag(play, -300, -300);
			Drag(play, 600, 300);
			Drag(play, -600, -300);
			Say("a third scoop does nothing");
			Drag(play, 300, 300);

			Say("with the popsicle, mask switch and ad counter inactive, events are ignored");
			// SetActive only flips activeSelf, and the broadcasts below still reach these
			// components, so any ignoring depends on their own IsActive checks.
			play.m_popsicle.gameObject.SetActive(false);
			play.m_maskEnable.gameObject.SetActive(false);
			play.m_adCounter.gameObject.SetActive(false);
			Press(play, "flavor9", "flavor9");
			Press(play, "icepanel", "ev_panel_press");
			Press(play, "scoop", "ev_done");
			Frames(play, 1);
			Say("mask enabled " + play.m_mask.enabled);

			Say("back to the menu and into the game twice");
			SceneManager.LoadScene("menu");
			SceneManager.LoadScene("play");
			SceneManager.LoadScene("menu");
			SceneManager.LoadScene("play");
			Say("a scene missing from the build loads nothing");
			SceneManager.LoadScene("bonus");

			Say("restart the engine: the saved sound setting is kept");
			// Setting the delegate to null drops both the example's scene builder and the first
			// engine's OnChangeScene, so only the engine started next hears later loads.
			SceneManager.sceneLoaded = null;
			system = Game.NewSystem();
			Game.StartEngine(system, saveFolder, new AppStoreBilling());
			Say("sound on " + system.IsSoundOn + ", music on " + system.IsBGMOn);
		}
	}
}
