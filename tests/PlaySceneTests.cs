/*
 * Drives a PlayScene through named button presses, frame steps and drags, then checks the
 * popsicle's layer sizes and colours, the events it broadcasts, the mask and the ad counter. xUnit
 * makes a new instance for each test, so each test gets a fresh system from the field initialiser.
 * Start must run before the Layer helper reads m_play.
 */
using UnityEngine;
using UnityEngine.UI;
using Norvelix.UI;
using Dravatia.FoodMaker;
using Dravatia.FoodMaker.Example;
using Xunit;

public class PlaySceneTests {
	private		BFMSystem		m_system = Game.NewSystem();
	private		PlayScene		m_play;

	private void Start(bool useMultipleScoopArea = false)
	{
		// Run.Engine first clears scene-load listeners left by an earlier test, so only this
		// engine reacts.
		m_play = new PlayScene(Run.Engine(m_system), useMultipleScoopArea);
	}

	private RectTransform Layer(int index)
	{
		// Index 0 is the popsicle's first child, which is the layer of the first flavour poured.
		return (RectTransform)m_play.m_popsicle.transform.GetChild(index);
	}

	[Fact]
	public void PopsicleStacksALayerForEachNewFlavorAndIgnoresEventsWhileInactive()
	{
		Start();
		Program.Press(m_play, "flavor3", "flavor3");
		Program.Press(m_play, "buttonflavor", "flavor7");
		Program.Press(m_play, "icepanel", "ev_panel_press");
		Program.Frames(m_play, 2);
		Program.Press(m_play, "icepanel", "ev_panel_release");
		Program.Frames(m_play, 2);
		Assert.Equal(70, Layer(0).Height(), 3);
		// No flavour is chosen between the two press-and-release pairs, so the second pair
		// lengthens layer 0 to 140 instead of adding a layer.
		Program.Press(m_play, "icepanel", "ev_panel_press");
		Program.Frames(m_play, 2);
		Program.Press(m_play, "icepanel", "ev_panel_release");
		Program.Press(m_play, "flavor5", "flavor5");
		// Choosing a new flavour and pressing starts a second layer, anchored at its bottom
		// centre, before any frame runs.
		Program.Press(m_play, "icepanel", "ev_panel_press");

		Assert.Equal(2, m_play.m_popsicle.transform.childCount);
		Assert.Equal(140, Layer(0).Height(), 3);
		Assert.Equal(new Vector2(0.5f, 0), Layer(1).pivot);
		Assert.Equal(564, Layer(1).Width());
		Assert.Equal(-142, Layer(1).Y(), 3);
		Assert.Equal(new Color32(29, 40, 159, 220), Layer(0).GetComponent<Image>().color);
		Assert.Equal(new Color32(250, 114, 151, 220), Layer(1).GetComponent<Image>().color);

		// While the popsicle is inactive, the flavour, release and press are ignored, so no third
		// layer appears. The pour begun before deactivation still brings layer 1 to 70 over two
		// frames.
		m_play.m_popsicle.gameObject.SetActive(false);
		Program.Press(m_play, "flavor9", "flavor9");
		Program.Press(m_play, "icepanel", "ev_panel_release");
		Program.Press(m_play, "icepanel", "ev_panel_press");
		Program.Frames(m_play, 2);
		Assert.Equal(2, m_play.m_popsicle.transform.childCount);
		Assert.Equal(70, Layer(1).Height(), 3);
	}

	[Fact]
	public void PopsicleLocksAt210ThenPoursOnToDoneAt250()
	{
		Start();
		Program.Press(m_play, "icepanel", "ev_panel_press");
		// Holding the panel broadcasts nothing for 14 frames and then the lock on the 15th. After
		// release, two frames give the lock again and then done, leaving a white layer 560 high.
		Assert.Equal("", Run.Events(() => Program.Frames(m_play, 14)));
		Assert.Equal("selectedshape/ev_fill_lock", Run.Events(() => Program.Frames(m_play, 1)));
		Program.Press(m_play, "icepanel", "ev_panel_release");
		Assert.Equal("selectedshape/ev_fill_lock selectedshape/ev_fill_done", Run.Events(() => Program.Frames(m_play, 2)));
		Assert.Equal(560, Layer(0).Height(), 3);
		Assert.Equal(new Color32(255, 255, 255, 220), Layer(0).GetComponent<Image>().color);
	}

	[Fact]
	public void ScoopWithOneAreaScoopsAndPoursUntilDone()
	{
		Start();
		// Every drag ends with ev_drag_end. The first drag scoops nothing, the second scoops
		// chocolate, the third does nothing and the fourth pours once.
		Assert.Equal("scoop/ev_drag_end", Run.Events(() => Program.Drag(m_play, 600, 0)));
		Assert.Equal("scoop/ev_scoop1 scoop/ev_target_chocolate scoop/ev_drag_end", Run.Events(() => Program.Drag(m_play, -300, 0)));
		Assert.Equal("scoop/ev_drag_end", Run.Events(() => Program.Drag(m_play, 0, 300)));
		Assert.Equal("scoop/ev_pour1 scoop/ev_drag_end", Run.Events(() => Program.Drag(m_play, -300, -600)));
		Program.Drag(m_play, 300, 300);
		// The second pour finishes the scoop, and later drags only end.
		Assert.Equal("scoop/ev_pour2 scoop/ev_done scoop/ev_drag_end", Run.Events(() => Program.Drag(m_play, -300, -300)));
		Assert.Equal("scoop/ev_drag_end", Run.Events(() => Program.Drag(m_play, 300, 300)));
	}

	[Fact]
	public void ScoopWithManyAreasScoopsFromEach()
	{
		Start(true);
		// With several areas, the same first drag that scooped nothing above scoops vanilla.
		Assert.Equal("scoop/ev_scoop1 scoop/ev_target_vanilla scoop/ev_drag_end", Run.Events(() => Program.Drag(m_play, 600, 0)));
	}

	[Fact]
	public void MaskSwitchAppliesEachMatchingEntryWhileActive()
	{
		Start();
		Program.Press(m_play, "icepanel", "ev_panel_press");
		Assert.True(m_play.m_mask.enabled);
		// The panel press enables the mask and ev_fill_done disables it. Once m_maskEnable is
		// inactive, its entry stops applying.
		Program.Press(m_play, "selectedshape", "ev_fill_done");
		Assert.False(m_play.m_mask.enabled);
		m_play.m_maskEnable.gameObject.SetActive(false);
		Program.Press(m_play, "icepanel", "ev_panel_press");
		Assert.False(m_play.m_mask.enabled);
	}

	[Fact]
	public void AdCounterCountsMatchingEventsWhileActive()
	{
		// At a frequency of 1, ev_pour1 brings no ad but ev_done shows one at once. An inactive
		// counter shows none.
		m_system.m_interstitialAdsFrequency = 1;
		Start();
		Assert.DoesNotContain("shows an ad", Run.Output(() => Program.Press(m_play, "scoop", "ev_pour1")));
		Assert.Contains("FBAdsInterstitial shows an ad", Run.Output(() => Program.Press(m_play, "scoop", "ev_done")));
		m_play.m_adCounter.gameObject.SetActive(false);
		Assert.DoesNotContain("shows an ad", Run.Output(() => Program.Press(m_play, "scoop", "ev_done")));
	}
}
