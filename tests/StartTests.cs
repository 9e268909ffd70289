/*
 * Drives the boot, intro, ending and main menu scripts through scenes built on the test base
 * class. It checks what they save to PlayerPrefs, which levels they load and what they show. Each
 * test builds a scene, advances time with Run, then sends button messages the way the UI would.
 * Page and Menu build a fresh scene on every call, since a button that loads a level ends the
 * current one.
 */
using System;
using UnityEngine;
using Xunit;

// Boot, intro, ending and main menu screens.
public class StartTests : Play
{
	[Fact]
	public void ResolutionShrinksSmallScreensAndLoadsTheMainLevel()
	{
		// The reset screen, 960x640, is the largest that counts as small.
		Scene(() => Obj("Boot", typeof(Resolution)));
		Run(0.02f);
		Assert.Equal((480, 320), (Screen.width, Screen.height));
		// After the 960x640 screen is halved to 480x320, a screen above the small limit is set to
		// check that it is left unchanged.
		Screen.width = 1280; Screen.height = 800;
		Scene(() => Obj("Boot", typeof(Resolution)));
		Run(0.02f);
		Assert.Equal((1280, 800), (Screen.width, Screen.height));
		// Each boot loads the same main level, so the list holds it twice.
		Assert.Equal(new[] { "Life Of Leopard Main", "Life Of Leopard Main" }, Levels);
	}

	[Fact]
	public void IntroWritesTheSavedLanguageAndNextSavesAndMovesToMain()
	{
		PlayerPrefs.SetString("LANGUAGE", "Korean");
		var p = Page(typeof(Intro_1));
		// Next is expected to appear between 2.9 s and 3.1 s after the page starts.
		Run(2.9f);
		Assert.StartsWith("[FF0000]운명적인 만남[-]", p.label.text);
		Assert.False(p.next.activeSelf);
		Run(0.2f);
		Assert.True(p.next.activeSelf);
		p.page.SendMessage("Button_Next");
		Assert.Equal(1, PlayerPrefs.GetInt("INTRO_PLAY"));
		// Loading waits at least 2 s after Next, and the same wait follows every level-changing
		// button in these tests.
		Run(2.1f);
		Assert.Equal(new[] { "Main" }, Levels);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void EndingWritesTheSavedLanguageAndHoldsNextWhileTimeStands()
	{
		PlayerPrefs.SetString("LANGUAGE", "Korean");
		var p = Page(typeof(End));
		// With time scale 0, four seconds of frames write the text but do not advance the page's
		// timer, so Next stays hidden.
		Time.timeScale = 0;
		Run(4);
		Assert.StartsWith("[FF0000]떠돌이 늑대[-]", p.label.text);
		Assert.False(p.next.activeSelf);
		Time.timeScale = 1;
		// Once time runs again the timer counts from zero: Next is still hidden at 2.9 s and shown
		// by 3.1 s.
		Run(2.9f);
		Assert.False(p.next.activeSelf);
		Run(0.2f);
		Assert.True(p.next.activeSelf);
		p.page.SendMessage("Button_Next");
		Run(2.1f);
		Assert.Equal(new[] { "Main" }, Levels);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void AnUnlistedLanguageFallsBackToEnglish()
	{
		PlayerPrefs.SetString("LANGUAGE", "French");
		var intro = Page(typeof(Intro_1));
		Run(0.02f);
		Assert.StartsWith("[FF0000]It was an encounter of destiny.[-]", intro.label.text);
		var end = Page(typeof(End));
		Run(0.02f);
		Assert.StartsWith("[FF0000]wandering wolf[-]", end.label.text);
	}

	[Fact]
	public void MainMenuSetsFirstRunFlagsAndItsButtonsChooseTheGame()
	{
		// The ko_KR system locale is what makes the menu save SYSTEMLANGUAGE as 1.
		Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
		Menu();
		Run(0.02f);
		Assert.Equal(1, PlayerPrefs.GetInt("FIRST_FLAG"));
		Assert.Equal(1, PlayerPrefs.GetInt("SELECT_ANIMALS_FOCUS"));
		Assert.Equal(1, PlayerPrefs.GetInt("SYSTEMLANGUAGE"));
		// After the first run the focus flag is no longer reset.
		PlayerPrefs.SetInt("SELECT_ANIMALS_FOCUS", 0);
		string[] buttons = { "Button_LifeStory", "Button_Open_Mission", "Button_Open_Hunt_Animals", "Button_Animals_Status" };
		// Button i sets GAME_TYPE to i (LifeStory 0, Open Mission 1, Hunt Animals 2, Animals
		// Status 3), and each loads its own scene, so Menu rebuilds the scene every round.
		for (int i = 0; i < buttons.Length; i++)
		{
			Menu().SendMessage(buttons[i]);
			Run(2.1f);
			Assert.Equal(i, PlayerPrefs.GetInt("GAME_TYPE"));
		}
		Assert.Equal(new[] { "Scene Mission", "Scene Open Mission", "Scene Open Hunt Animals", "Scene Animals" }, Levels);
		Assert.Equal(0, PlayerPrefs.GetInt("SELECT_ANIMALS_FOCUS"));
		GameObject menu = Menu();
		menu.SendMessage("Button_More");
		Assert.Contains(Log, l => l.StartsWith("OpenURL: market://search?q="));
		Assert.False(Engine.QuitRequested);
		menu.SendMessage("Button_Exit");
		Assert.True(Engine.QuitRequested);
		Assert.Equal(0, Engine.ErrorCount);
	}

	static GameObject Menu()
	{
		GameObject m = null;
		Scene(() => m = Obj("Menu", typeof(Scene_Main), typeof(MoveScene)));
		return m;
	}

	// A text page (Intro_1 or End) with its MoveScene, label and Next button.
	static (GameObject page, UILabel label, GameObject next) Page(Type script)
	{
		// The tuple is filled inside the Scene callback, so it starts as typed nulls to fix its
		// element types.
		var p = ((GameObject)null, (UILabel)null, (GameObject)null);
		Scene(() =>
		{
			p = (Obj("Page", script, typeof(MoveScene)), Obj("Label", typeof(UILabel)).GetComponent<UILabel>(), Obj("Next"));
			// Set writes the fields the script reads, wiring its label and its Next button.
			Set(p.Item1.GetComponent(script), "label", p.Item2);
			Set(p.Item1.GetComponent(script), "button_next", p.Item3);
		});
		return p;
	}
}
