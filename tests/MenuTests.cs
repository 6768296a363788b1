using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	// A fresh scene over the given stored prefs, loaded as the engine loads it.
	static MenuScene Open(params (string key, int value)[] prefs)
	{
		// DeleteAll rewrites the prefs file empty, so nothing from an earlier test or run leaks
		// into this one.
		PlayerPrefs.DeleteAll();
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		return Reload();
	}

	// A fresh scene over the prefs as they are stored, as the next run of the game.
	static MenuScene Reload()
	{
		// The constructor resets Time, so each reloaded scene starts at time zero; PlayerPrefs,
		// QualitySettings and AudioListener are static and carry over.
		MenuScene scene = new MenuScene();
		scene.Load();
		return scene;
	}

	// The chosen button green and the others red.
	static void AssertChosen(int chosen, params Image[] buttons)
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			// Colours compare by exact field values, so a near-green button fails.
			Assert.Equal(i == chosen ? Color.green : Color.red, buttons[i].color);
		}
	}

	// What the stand-in prints while the action runs: loaded scenes, URLs, gizmo lines.
	static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			// Restored in finally so a throwing action cannot leave later tests writing into this
			// StringWriter.
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	[Fact]
	public void StartRestoresTheStoredMenu()
	{
		// Each stored value maps to an expected index: controlmode 2 chooses control button 1,
		// qualitysetting 3 chooses quality button 2 at quality level 3, and gamemode 1 chooses
		// mode button 1 and shows plane 1.
		MenuScene scene = Open(("currentTMLevel", 1), ("AudioActive", 1), ("controlmode", 2), ("qualitysetting", 3), ("gamemode", 1));
		MainMenu menu = scene.menu;

		Assert.True(menu.GamePanels.MainMenu.active);
		Assert.True(menu.downloadCanvas.activeSelf);
		// An AudioActive of 1 means sound off, the same value the toggle stores when switched off.
		Assert.False(menu.audioToggle.isOn);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(menu.musicToggle.isOn);
		Assert.False(menu.audio.mute);
		AssertChosen(1, menu.ControlMode[0].GetComponent<Image>(), menu.ControlMode[1].GetComponent<Image>());
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		AssertChosen(2, menu.QualityButtons);
		AssertChosen(1, menu.ModeButtons);
		Assert.True(menu.planeSettings[1].Plane.active);
		Assert.False(menu.planeSettings[0].Plane.active);
		// With currentTMLevel 1, level 2 is already open: level n loads once the stored value
		// reaches n minus 1.
		Assert.Equal("LoadLevel TMLevel-2\n", Printed(() => menu.PlayTimeMode(2)));
	}

	[Fact]
	public void BackgroundColourStoresEachChannelUnderItsKey()
	{
		MenuScene scene = Open();
		// Click sets the colour swatch to these channels and hands it to the handler, whose name
		// is matched as it is spelled.
		scene.Click("BaclgroundColor 0.1 0.2 0.3 0.4");

		Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.4f }, new[] { PlayerPrefs.GetFloat("BGRed"), PlayerPrefs.GetFloat("BGGreen"), PlayerPrefs.GetFloat("BGBlue"), PlayerPrefs.GetFloat("BGAlpha") });
	}

	[Fact]
	public void StoreLinksAndExit()
	{
		MainMenu menu = Open().menu;

		// The URLs are built from the packageName and publisherName that MenuScene sets.
		Assert.Equal("OpenURL market://details?id=com.example.planes\n", Printed(menu.ClickRateButton));
		Assert.Equal("OpenURL market://search?q=pub:Example Publisher\n", Printed(menu.ClickMoreButton));
		Assert.Equal("OpenURL https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.planes\n", Printed(menu.ShareOnFacebook));
		Assert.Equal("Quit\n", Printed(menu.ClickExitButton));
	}

	[Fact]
	public void PanelsShowOneAtATimeAndSetThePlaneTarget()
	{
		MenuScene scene = Open(("qualitysetting", 2), ("gamemode", 1));
		MainMenu.Panels panels = scene.menu.GamePanels;
		Transform[] all = { panels.MainMenu, panels.Options, panels.PlayerChooser, panels.LevelsTimeMode, panels.LevelsCollectMode, panels.LevelsExploreMode, panels.Loading };
		Transform[] shown = { panels.MainMenu, panels.Options, panels.PlayerChooser, panels.LevelsCollectMode, panels.Loading };
		// Panel numbers 0 to 4 are expected to show the main menu, options, player chooser, the
		// stored mode's level list (collect here, as gamemode is 1) and loading, one at a time.
		for (int panel = 0; panel < shown.Length; panel++)
		{
			scene.menu.CurrentPanel(panel);
			Assert.Equal(new[] { shown[panel] }, Array.FindAll(all, each => each.active));
			// The download canvas is expected only on the main menu panel.
			Assert.Equal(panel == 0, scene.menu.downloadCanvas.activeSelf);
		}

		// Start already ran in Open, so this white can only turn green again through the Update
		// that Frame runs while the options panel is shown.
		scene.menu.QualityButtons[1].color = Color.white;
		scene.menu.CurrentPanel(1);
		scene.Frame(0.1f);
		AssertChosen(1, scene.menu.QualityButtons);
		Assert.Equal(new Vector3(0f, 0.8f, 5f), scene.menu.planeRoot.position);
	}

	[Fact]
	public void LevelListOpensUnlockedEntriesWithTheirStars()
	{
		MenuScene scene = Open(("currentTMLevel", 2), ("TMLevelStar1", 2));
		scene.menu.CurrentPanel(3);
		MainMenu.TMlevelsButton[] entries = scene.menu.GamePanels.TMlevelsButton;

		for (int i = 0; i < 3; i++)
		{
			// currentTMLevel 2 opens entries 0, 1 and 2, so entry index i is open while i is at
			// most the stored value.
			Assert.Same(scene.menu.GamePanels.freeLevel, entries[i].levelButton.sprite);
			Assert.True(entries[i].levelText.active);
		}
		// TMLevelStar1 of 2 lights two of the three stars on entry 1; entry 0 has no stored stars
		// and stays black.
		Assert.Equal(new[] { Color.white, Color.white, Color.black }, new[] { entries[1].Star1.color, entries[1].Star2.color, entries[1].Star3.color });
		Assert.Equal(Color.black, entries[0].Star1.color);
		Assert.Same(scene.menu.GamePanels.lockLevel, entries[3].levelButton.sprite);
		Assert.False(entries[3].levelText.active);
	}

	[Fact]
	public void GameModeChoiceIsStoredAndRestored()
	{
		MenuScene scene = Open();
		(Action<MainMenu> select, int mode, int plane)[] choices = { (menu => menu.CollectPlaneSelect(), 1, 1), (menu => menu.ExplorePlaneSelect(), 2, 0), (menu => menu.TimePlaneSelect(), 0, 0) };
		foreach ((Action<MainMenu> select, int mode, int plane) in choices)
		{
			select(scene.menu);
			Assert.Equal(mode, PlayerPrefs.GetInt("gamemode"));
			Assert.Equal(plane, PlayerPrefs.GetInt("DefplaneNumber"));
			// Each choice is checked on the live menu and on a freshly loaded one that reads it
			// back from PlayerPrefs.
			foreach (MainMenu menu in new[] { scene.menu, Reload().menu })
			{
				AssertChosen(mode, menu.ModeButtons);
				Assert.True(menu.planeSettings[plane].Plane.active);
				Assert.False(menu.planeSettings[1 - plane].Plane.active);
			}
		}
	}

	[Fact]
	public void ControlModeChoiceIsStoredAndRestored()
	{
		MenuScene scene = Open();
		(Action<MainMenu> select, int mode)[] choices = { (menu => menu.RightControlSelect(), 2), (menu => menu.LeftControlSelect(), 1) };
		foreach ((Action<MainMenu> select, int mode) in choices)
		{
			select(scene.menu);
			Assert.Equal(mode, PlayerPrefs.GetInt("controlmode"));
			foreach (MainMenu menu in new[] { scene.menu, Reload().menu })
			{
				// Control mode values start at 1, so the chosen button's index is the mode minus
				// one.
				AssertChosen(mode - 1, menu.ControlMode[0].GetComponent<Image>(), menu.ControlMode[1].GetComponent<Image>());
			}
		}
	}

	[Fact]
	public void QualityChoiceIsStoredAndRestored()
	{
		MenuScene scene = Open();
		scene.menu.QualitySetting(2);
		Assert.Equal(2, PlayerPrefs.GetInt("qualitysetting"));
		foreach (MainMenu menu in new[] { scene.menu, Reload().menu })
		{
			// Quality value 2 chooses button 1, the value minus one, as in
			// StartRestoresTheStoredMenu.
			AssertChosen(1, menu.QualityButtons);
			Assert.Equal(2, QualitySettings.GetQualityLevel());
		}
	}

	[Fact]
	public void SteeringAssistIsStoredInverted()
	{
		MenuScene scene = Open();
		// The steering handler gets MenuScene's own toggle, so "off" stores 1 and "on" stores 0.
		scene.Click("SteeringTurn off");
		Assert.Equal(1, PlayerPrefs.GetInt("steeringassist", -1));
		scene.Click("SteeringTurn on");
		Assert.Equal(0, PlayerPrefs.GetInt("steeringassist", -1));
	}

	[Fact]
	public void SoundAndMusicTogglesAreStoredAndRestored()
	{
		MenuScene scene = Open();
		scene.Click("DisableAudioButton off");
		scene.Click("DisableMusicButton off");
		Assert.Equal(1, PlayerPrefs.GetInt("AudioActive"));
		Assert.Equal(1, PlayerPrefs.GetInt("MusicActive"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(scene.menu.audio.mute);

		MainMenu restored = Reload().menu;
		Assert.False(restored.audioToggle.isOn);
		Assert.False(restored.musicToggle.isOn);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(restored.audio.mute);

		scene.Click("DisableAudioButton on");
		scene.Click("DisableMusicButton on");
		Assert.Equal(0, PlayerPrefs.GetInt("AudioActive", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("MusicActive", -1));
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(scene.menu.audio.mute);
	}

	[Fact]
	public void PlaneColourGoesToTheChosenModesPlane()
	{
		MenuScene scene = Open();
		scene.menu.CollectPlaneSelect();
		scene.menu.planeColorRed();
		// With collect mode chosen, the colour goes to plane 1 only; plane 0 keeps its default
		// white.
		Assert.Equal(Color.red, scene.menu.planeSettings[1].PlaneMat.color);
		Assert.Equal(Color.white, scene.menu.planeSettings[0].PlaneMat.color);

		MainMenu restored = Reload().menu;
		// The reloaded menu restores collect mode from PlayerPrefs, so black also goes to plane 1.
		restored.planeColorBlack();
		Assert.Equal(Color.black, restored.planeSettings[1].PlaneMat.color);
	}

	[Fact]
	public void PlayTimeModeLoadsOnlyUnlockedLevels()
	{
		MenuScene scene = Open(("currentTMLevel", 4));
		// currentTMLevel 4 is one short of level 6, so nothing loads and the loading panel stays
		// hidden.
		Assert.Equal("", Printed(() => scene.menu.PlayTimeMode(6)));
		Assert.False(scene.menu.GamePanels.Loading.active);

		scene = Open(("currentTMLevel", 5));
		Assert.Equal("LoadLevel TMLevel-6\n", Printed(() => scene.menu.PlayTimeMode(6)));
		Assert.True(scene.menu.GamePanels.Loading.active);
		// Time mode is expected to give every reflective material cubemap 1; collect mode puts
		// cubemap 0 on them and explore mode cubemap 2.
		Assert.All(scene.menu.Materials, material => Assert.Same(scene.menu.Cubemaps[1], material.GetTexture("_Cube")));
	}

	[Fact]
	public void CollectModeChecksItsOwnLevelAndExploreModeNone()
	{
		MenuScene scene = Open(("currentTMLevel", 11));
		// Time mode progress of 11 does not open collect level 2, so collect mode reads progress
		// of its own, and its level 1 is open with none stored.
		Assert.Equal("", Printed(() => scene.menu.PlayCollectMode(2)));
		Assert.Equal("LoadLevel CMLevel-1\n", Printed(() => scene.menu.PlayCollectMode(1)));
		Assert.Same(scene.menu.Cubemaps[0], scene.menu.Materials[0].GetTexture("_Cube"));

		Assert.Equal("LoadLevel EMLevel-2\n", Printed(() => scene.menu.PlayExploreMode(2)));
		Assert.All(scene.menu.Materials, material => Assert.Same(scene.menu.Cubemaps[2], material.GetTexture("_Cube")));
	}

	[Fact]
	public void CollectModeListReadsItsOwnStars()
	{
		MenuScene scene = Open(("gamemode", 1), ("TMLevelStar0", 1), ("CMLevelStar0", 3));
		scene.menu.CurrentPanel(3);
		MainMenu.CMlevelsButton[] entries = scene.menu.GamePanels.CMlevelsButton;

		Assert.True(scene.menu.GamePanels.LevelsCollectMode.active);
		// CMLevelStar0 of 3 lights all three stars; TMLevelStar0 is not read by the collect list.
		Assert.Equal(new[] { Color.white, Color.white, Color.white }, new[] { entries[0].Star1.color, entries[0].Star2.color, entries[0].Star3.color });
		Assert.False(entries[1].levelText.active);
	}

	[Fact]
	public void FreshInstallStartsWithSoundAndMusicOn()
	{
		MenuScene scene = Open();
		Assert.True(scene.menu.audioToggle.isOn);
		Assert.True(scene.menu.musicToggle.isOn);
		Assert.Equal(1f, AudioListener.volume);
		Assert.False(scene.menu.audio.mute);
	}

	[Fact]
	public void EraseSaveDeletesEveryKeyAndReloadsSceneZero()
	{
		MenuScene scene = Open(("currentTMLevel", 3));
		scene.menu.QualitySetting(3);
		scene.menu.CollectPlaneSelect();

		Assert.Equal("LoadLevel 0\n", Printed(scene.menu.EraseSave));
		foreach (string key in new[] { "currentTMLevel", "qualitysetting", "gamemode", "Currentplane", "DefplaneNumber" })
		{
			Assert.False(PlayerPrefs.HasKey(key));
		}
	}

	[Fact]
	public void MenuAnimationTurnsScrollsAndEases()
	{
		MenuScene scene = Open();
		scene.Frame(0.05f);

		Assert.Equal("(0.000, 359.500, 0.000)", scene.menu.planeRoot.eulerAngles.ToString());
		Assert.Equal("(0.002, -0.002)", scene.menu.ground.renderer.material.mainTextureOffset.ToString());
		Assert.Equal("(0.250, 0.400, 1.500)", scene.menu.planeRoot.position.ToString());
	}

	[Fact]
	public void TextureScrollFollowsTotalTime()
	{
		MenuScene scene = Open();
		// Two frames leave Time.time at 10; with the speed 0.5 and direction (1, 0) set in
		// MenuScene, 10 × 0.5 gives the expected x offset of 5.
		scene.Frame(4f);
		scene.Frame(6f);

		Assert.Equal("(5.000, 0.000)", scene.scroller.renderer.material.GetTextureOffset("_MainTex").ToString());
	}

	[Fact]
	public void WaypointsAreRenamedInOrderAndJoinedByLines()
	{
		MenuScene scene = Open();
		// The first frame is expected to print no lines; only the next frame draws.
		Assert.Equal("", Printed(() => scene.Frame(0f)));
		int number = 1;
		foreach (Transform point in scene.waypoints.transform)
		{
			Assert.Equal((number++).ToString(), point.name);
		}
		// Four children renamed 1 to 4 in sibling order leave number at 5.
		Assert.Equal(5, number);

		string colour = " RGBA(1.000, 0.500, 0.000, 1.000)\n";
		// MenuScene places the points at (i, 0, 2i), so the three lines join (0,0,0), (1,0,2),
		// (2,0,4) and (3,0,6) in turn.
		Assert.Equal("DrawLine (0.000, 0.000, 0.000) (1.000, 0.000, 2.000)" + colour + "DrawLine (1.000, 0.000, 2.000) (2.000, 0.000, 4.000)" + colour
			+ "DrawLine (2.000, 0.000, 4.000) (3.000, 0.000, 6.000)" + colour, Printed(() => scene.Frame(0f)));
	}
}
