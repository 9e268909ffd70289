using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	static UILabel Label(string name) { return Obj(name, typeof(UILabel)).GetComponent<UILabel>(); }

	[Fact]
	public void MissionChoiceStepsThroughUnlockedMissions()
	{
		PlayerPrefs.SetInt("GAME_TYPE", 1);
		PlayerPrefs.SetInt("MISSION", 3);
		GameObject menu = null, left = null, right = null;
		UILabel title = null;
		Action build = () => Scene(() =>
		{
			menu = Obj("Menu", typeof(Open_Mission), typeof(Missions), typeof(MoveScene));
			Set(menu.GetComponent<Open_Mission>(), "button_left", left = Obj("Left"));
			Set(menu.GetComponent<Open_Mission>(), "button_right", right = Obj("Right"));
			Set(menu.GetComponent<Missions>(), "title", title = Label("Title"));
			Set(menu.GetComponent<Missions>(), "content", Label("Content"));
		});
		build();
		Run(0.02f);
		Assert.Equal("Protect yourself", title.text);
		Assert.False(left.activeSelf);
		Assert.True(right.activeSelf);
		menu.SendMessage("MissionButton_Right");
		menu.SendMessage("MissionButton_Right");
		Assert.Equal("Skill verification 2", title.text);
		Assert.True(left.activeSelf);
		Assert.False(right.activeSelf);
		menu.SendMessage("MissionButton_Left");
		Assert.Equal("Skill verification", title.text);
		Assert.Equal(2, PlayerPrefs.GetInt("OPEN_MISSION"));
		menu.SendMessage("MissionButton_Next");
		Run(2.1f);
		build();
		menu.SendMessage("MissionButton_Back");
		Run(2.1f);
		Assert.Equal(new[] { "Scene Animals", "Main" }, Levels);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void BriefingShowsTheMissionInTheSavedLanguage()
	{
		GameObject go = null;
		UILabel title = null, content = null;
		Action build = () => Scene(() =>
		{
			go = Obj("Briefing", typeof(Missions), typeof(MoveScene));
			Set(go.GetComponent<Missions>(), "title", title = Label("Title"));
			Set(go.GetComponent<Missions>(), "content", content = Label("Content"));
		});
		PlayerPrefs.SetInt("MISSION", 6);
		PlayerPrefs.SetString("LANGUAGE", "German");
		build();
		Run(0.02f);
		Assert.Equal("Wolfträume", title.text);
		go.SendMessage("MissionButton_Close");
		Run(2.1f);
		PlayerPrefs.SetInt("GAME_TYPE", 2);
		PlayerPrefs.SetString("LANGUAGE", "Klingon");
		build();
		Run(0.02f);
		Assert.Equal("Free Mode", title.text);
		Assert.StartsWith("Enjoy", content.text);
		go.SendMessage("MissionButton_Back");
		Run(2.1f);
		Assert.Equal(new[] { "Scene 3", "Main" }, Levels);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void HuntAreaChoiceCyclesAimsAndSaves()
	{
		PlayerPrefs.SetInt("OPEN_HUNT_ANIMAL_CUR", 3);
		GameObject hunt = null;
		CameraMove cam = null;
		Transform[] areas = null;
		Action build = () => Scene(() =>
		{
			GameObject c = Obj("Camera", typeof(Camera), typeof(CameraMove));
			c.tag = "MainCamera";
			cam = c.GetComponent<CameraMove>();
			hunt = Obj("Hunt", typeof(Scene_Open_Hunt_Animals), typeof(MoveScene));
			areas = Enumerable.Range(0, 4).Select(i => Obj("Area" + i).transform).ToArray();
			Set(hunt.GetComponent<Scene_Open_Hunt_Animals>(), "animals", areas);
		});
		build();
		Run(0.02f);
		Assert.Same(areas[3], cam.target);
		hunt.SendMessage("Button_Right");
		Assert.Same(areas[0], cam.target);
		Assert.Equal(0, PlayerPrefs.GetInt("OPEN_HUNT_ANIMALS"));
		hunt.SendMessage("Button_Left");
		hunt.SendMessage("Button_Left");
		Assert.Same(areas[2], cam.target);
		Assert.Equal(2, PlayerPrefs.GetInt("OPEN_HUNT_ANIMAL_CUR"));
		Assert.Equal(2, PlayerPrefs.GetInt("OPEN_HUNT_ANIMALS"));
		hunt.SendMessage("Button_Next");
		Run(2.1f);
		build();
		Run(0.02f);
		Assert.Same(areas[2], cam.target);
		hunt.SendMessage("Button_Back");
		Run(2.1f);
		Assert.Equal(new[] { "Scene Animals", "Main" }, Levels);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void GameMenuStopsAndRestartsTime()
	{
		PlayerPrefs.SetInt("GAME_TYPE", 2);
		GameObject info = null, cam = null, free = null, ui = null, menu = null, objective = null, exit = null, pauser = null, pause = null, attack = null;
		UILabel label = null;
		Scene(() =>
		{
			info = Obj("Info", typeof(NewInfo));
			info.tag = "Info";
			NewInfo n = info.GetComponent<NewInfo>();
			n.data_mission = new GameObject[0];
			n.data_free = free = Obj("Free");
			free.SetActive(false);
			n.label_objective = label = Obj("Objective Label", typeof(UILabel), typeof(TweenPosition), typeof(TweenScale)).GetComponent<UILabel>();
			n.label_objective2 = Label("Time Label");
			cam = Obj("Camera", typeof(Camera), typeof(Scene_Game), typeof(MoveScene));
			cam.tag = "MainCamera";
			Scene_Game g = cam.GetComponent<Scene_Game>();
			g.gameUI = ui = Obj("Game UI", typeof(UIJoystick));
			g.menu_game = menu = Obj("Menu");
			g.objective = objective = Obj("Objective");
			g.exitGame = exit = Obj("Exit");
			g.button_menu = Obj("Button Menu");
			g.label_objective = label.gameObject;
			g.texture_Move = Obj("Move", typeof(GUITexture)).GetComponent<GUITexture>();
			g.texture_Zoom = Obj("Zoom", typeof(GUITexture)).GetComponent<GUITexture>();
			Button_Menu b = (pauser = Obj("Pause", typeof(Button_Menu))).GetComponent<Button_Menu>();
			Set(b, "menu", pause = Obj("Pause Menu"));
			Set(b, "button_attack", attack = Obj("Attack"));
			Set(b, "button_joystick", Obj("Joystick"));
		});
		info.SendMessage("_NewInfo");
		cam.SendMessage("_Scene_Game");
		Run(0.02f);
		Assert.True(free.activeSelf);
		Assert.Equal("Objective: FREE MODE", label.text);
		Assert.False(menu.activeSelf);
		Assert.False(pause.activeSelf);
		cam.SendMessage("Button_Menu");
		float t = Time.time;
		Run(1);
		Assert.Equal(t, Time.time);
		Assert.True(menu.activeSelf);
		Assert.False(ui.activeSelf);
		cam.SendMessage("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(menu.activeSelf);
		Assert.True(ui.activeSelf);
		cam.SendMessage("Button_Objective_Open");
		Assert.Equal(0, Time.timeScale);
		Assert.True(objective.activeSelf);
		cam.SendMessage("Button_Objective_Close");
		Assert.Equal(1, Time.timeScale);
		Assert.False(objective.activeSelf);
		pauser.SendMessage("Button_Click");
		Assert.Equal(0, Time.timeScale);
		Assert.True(pause.activeSelf);
		Assert.False(attack.activeSelf);
		pauser.SendMessage("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(pause.activeSelf);
		Assert.True(attack.activeSelf);
		cam.SendMessage("Button_Menu");
		cam.SendMessage("ExitGame");
		Assert.True(exit.activeSelf);
		Assert.False(menu.activeSelf);
		cam.SendMessage("ExitGame_No");
		Assert.False(exit.activeSelf);
		Assert.True(menu.activeSelf);
		Assert.Equal(0, Time.timeScale);
		cam.SendMessage("ExitGame");
		cam.SendMessage("ExitGame_Yes");
		Assert.Equal(1, Time.timeScale);
		Run(2.1f);
		Assert.Equal(new[] { "Main" }, Levels);
		Assert.Equal(0, Engine.ErrorCount);
	}

	GameObject Result(int type, int mission, int success)
	{
		PlayerPrefs.SetInt("GAME_TYPE", type);
		PlayerPrefs.SetInt("PLAY_MISSION", mission);
		PlayerPrefs.SetInt("MISSION_RESULT", success);
		GameObject go = null;
		Scene(() =>
		{
			go = Obj("Result", typeof(GameResult), typeof(MoveScene));
			GameResult r = go.GetComponent<GameResult>();
			foreach (string f in new[] { "title", "content_played_time", "content_points", "content_animal_hunted", "content_points_total", "content_animal_hunted_total" })
				Set(r, f, Label(f));
			r.button_retry = Obj("Retry");
			r.button_next = Obj("Next");
		});
		Run(0.02f);
		return go;
	}

	static string Text(GameObject go, string field) { return Get<UILabel>(go.GetComponent<GameResult>(), field).text; }
	static bool Shown(GameObject go, string field) { return Get<GameObject>(go.GetComponent<GameResult>(), field).activeSelf; }

	[Fact]
	public void ResultShowsSuccessAndUnlocksTheNextMission()
	{
		PlayerPrefs.SetInt("MISSION", 5);
		PlayerPrefs.SetInt("PLAYEDTIME", 3780);
		PlayerPrefs.SetInt("POINTS", 300);
		PlayerPrefs.SetInt("ANIMALS_HUNTED", 4);
		PlayerPrefs.SetInt("POINTS_TOTAL", 5000);
		PlayerPrefs.SetInt("ANIMALS_HUNTED_TOTAL", 9);
		GameObject go = Result(0, 5, 1);
		Assert.Equal("MISSION SUCCESS", Text(go, "title"));
		Assert.False(Shown(go, "button_retry"));
		Assert.True(Shown(go, "button_next"));
		Assert.Equal(6, PlayerPrefs.GetInt("MISSION"));
		Assert.EndsWith(" 1 HRS     3 MINS     0 SEC", Text(go, "content_played_time"));
		Assert.EndsWith(" 300", Text(go, "content_points"));
		Assert.EndsWith(" 4", Text(go, "content_animal_hunted"));
		Assert.EndsWith(" 5000", Text(go, "content_points_total"));
		Assert.EndsWith(" 9", Text(go, "content_animal_hunted_total"));
		go.SendMessage("Button_Next");
		Run(2.1f);
		Assert.Equal(new[] { "Scene Mission" }, Levels);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact] // Failure unlocks nothing; success in the last mission leads to the ending
	public void ResultFailureAndLastMission()
	{
		PlayerPrefs.SetInt("MISSION", 9);
		GameObject go = Result(0, 9, 0);
		Assert.Equal("MISSION FAILED", Text(go, "title"));
		Assert.True(Shown(go, "button_retry"));
		Assert.False(Shown(go, "button_next"));
		Assert.Equal(9, PlayerPrefs.GetInt("MISSION"));
		go.SendMessage("Button_Main");
		Run(2.1f);
		PlayerPrefs.SetInt("MISSION", 24);
		go = Result(0, 24, 1);
		Assert.Equal(24, PlayerPrefs.GetInt("MISSION"));
		go.SendMessage("Button_Next");
		Run(2.1f);
		Assert.Equal(new[] { "Main", "End" }, Levels);
		Assert.Equal(1, PlayerPrefs.GetInt("ENDFLAG"));
	}

	[Fact]
	public void SceneChangeFadesPlacesLoadingAndLoadsOnce()
	{
		GameObject prefab = Prefab("Loading", typeof(Loading));
		Texture2D[] frames = { new Texture2D(64, 32) { name = "a" }, new Texture2D(64, 32) { name = "b" } };
		prefab.GetComponent<Loading>().loading_Texture = frames;
		GameObject mover = null;
		var dark = new Texture2D(1, 1) { name = "dark" };
		Scene(() =>
		{
			GameObject fade = Obj("Fade", typeof(FadeInOut));
			fade.tag = "FadeInOut";
			fade.GetComponent<FadeInOut>().fadeOutTexture = dark;
			mover = Obj("Mover", typeof(MoveScene));
			mover.GetComponent<MoveScene>().loading_process = prefab;
		});
		mover.SendMessage("Move_Scene", "Scene 1");
		mover.SendMessage("Move_Scene", "Main");
		Run(1);
		// Halfway through the wait the fade covers the whole screen at half its alpha.
		Assert.Equal(new Rect(0, 0, 960, 640), Engine.Drawn.Single(d => d.Value == dark).Key);
		Assert.Equal(0.5f, GUI.color.a, 1);
		Run(0.98f);
		Assert.Null(GameObject.Find("Loading(Clone)"));
		Run(0.02f);
		Assert.NotNull(GameObject.Find("Loading(Clone)"));
		Assert.Empty(Levels);
		// While the level loads, the loading screen draws its first frame at the screen's centre.
		Run(0.02f);
		Assert.Equal(new[] { "Scene 1" }, Levels);
		Assert.Equal(new Rect(448, 304, 64, 32), Engine.Drawn.Single(d => d.Value == frames[0]).Key);
		Assert.Equal(0, Engine.ErrorCount);
	}
}
