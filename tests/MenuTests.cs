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
		PlayerPrefs.DeleteAll();
		MenuScene scene = new MenuScene();
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		scene.Load();
		return scene;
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
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	[Fact]
	public void StartRestoresTheStoredMenu()
	{
		MenuScene scene = Open(("currentTMLevel", 1), ("AudioActive", 1), ("controlmode", 2), ("qualitysetting", 3), ("gamemode", 1));
		MainMenu menu = scene.menu;

		Assert.True(menu.GamePanels.MainMenu.active);
		Assert.True(menu.downloadCanvas.activeSelf);
		Assert.False(menu.audioToggle.isOn);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(menu.musicToggle.isOn);
		Assert.False(menu.audio.mute);
		Assert.Equal(Color.green, menu.ControlMode[1].GetComponent<Image>().color);
		Assert.Equal(Color.red, menu.ControlMode[0].GetComponent<Image>().color);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.Equal(new[] { Color.red, Color.red, Color.green }, Array.ConvertAll(menu.QualityButtons, button => button.color));
		Assert.Equal(new[] { Color.red, Color.green, Color.red }, Array.ConvertAll(menu.ModeButtons, button => button.color));
		Assert.True(menu.planeSettings[1].Plane.active);
		Assert.False(menu.planeSettings[0].Plane.active);
		Assert.Equal("LoadLevel TMLevel-2\n", Printed(() => menu.PlayTimeMode(2)));
	}

	[Fact]
	public void BackgroundColourStoresEachChannelUnderItsKey()
	{
		MenuScene scene = Open();
		scene.Click("BaclgroundColor 0.1 0.2 0.3 0.4");

		Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.4f }, new[] { PlayerPrefs.GetFloat("BGRed"), PlayerPrefs.GetFloat("BGGreen"), PlayerPrefs.GetFloat("BGBlue"), PlayerPrefs.GetFloat("BGAlpha") });
	}

	[Fact]
	public void StoreLinksAndExit()
	{
		MainMenu menu = Open().menu;

		Assert.Equal("OpenURL market://details?id=com.example.planes\n", Printed(menu.ClickRateButton));
		Assert.Equal("OpenURL market://search?q=pub:Example Publisher\n", Printed(menu.ClickMoreButton));
		Assert.Equal("OpenURL https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.planes\n", Printed(menu.ShareOnFacebook));
		Assert.Equal("Quit\n", Printed(menu.ClickExitButton));
	}
}
