using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// A stage as its level holds it, started by LoadTerrain(2), played by frames.
public class StageTests : Play
{
	GameObject cam, ui, done, over, overlay, den;
	Scene_Game game;
	NewInfo info;
	Transform[] points = new Transform[25];

	static int L(string n) { return LayerMask.NameToLayer(n); }
	static string Skin(GameObject g) { return g.GetComponentInChildren<Renderer>().material.mainTexture?.name; }
	static GameObject Put(GameObject prefab, Vector3 at) { return (GameObject)Object.Instantiate(prefab, at, Quaternion.identity); }
	static GameObject Hero() { return GameObject.FindWithTag("Player"); }

	// A character prefab: its script, animation clips, and a child whose renderer takes skins.
	static GameObject Beast(string name, Type t, params string[] clips)
	{
		GameObject g = Prefab(name, typeof(Animation), t), body = Prefab("Body", typeof(SkinnedMeshRenderer), typeof(TextureChanger));
		body.transform.parent = g.transform;
		foreach (string c in clips) Set(g.GetComponent(t), c + "Animation", new AnimationClip { name = c });
		return g;
	}

	static GameObject Carcass()
	{
		GameObject c = Beast("Carcass", typeof(Ragdoll_Animal)), body = c.transform.GetChild(0).gameObject;
		body.layer = L("Ragdoll");
		body.AddComponent<SphereCollider>();
		return c;
	}

	// An animal of the Animal layer with its hit effects and carcass.
	static GameObject Animal(string name, Type t, Vector3 at, float health, params string[] clips)
	{
		GameObject a = Beast(name, t, clips);
		a.layer = L("Animal");
		if (a.GetComponent<Collider>() == null) a.AddComponent<CharacterController>();
		Component c = a.GetComponent(t);
		Set(c, "health", health);
		Set(c, "FloatingText", Prefab("FloatingText", typeof(UILabel), typeof(FloatingText)));
		Set(c, "BloodEffect", Prefab("BloodEffect"));
		Set(c, "ragdoll", Carcass());
		return Put(a, at);
	}

	// A rabbit that stays put (it never sees the player as a threat).
	static GameObject Rabbit(Vector3 at, float health)
	{
		GameObject r = Animal("Rabbit", typeof(Weak_Animal_AI), at, health, "idle", "walk", "run", "death");
		var ai = r.GetComponent<Weak_Animal_AI>();
		ai.idleAnimation2 = ai.idleAnimation;
		ai.maxRange = ai.minRange = -1;
		return r;
	}

	GameObject Player(string name, Type t, params string[] clips)
	{
		GameObject p = Beast(name, t, clips);
		p.tag = "Player";
		p.layer = L("Player");
		var reach = p.AddComponent<SphereCollider>();
		reach.isTrigger = true;
		reach.radius = 1;
		Set(p.GetComponent(t), "BloodEffect", Prefab("BloodEffect"));
		Set(p.GetComponent(t), "ragdoll", Beast("WolfRagdoll", typeof(Ragdoll_Animal)));
		return p;
	}

	// Builds the stage scene (camera with Scene_Game, Info, game UI, tutorial labels, result label,
	// Create_Player with a wolf and a rabbit player) and runs its first frame.
	void Stage(int type, int mission, Type start = null, Action more = null)
	{
		PlayerPrefs.SetInt("GAME_TYPE", type);
		PlayerPrefs.SetInt("MISSION", mission);
		Scene(() =>
		{
			Obj("Start", start ?? typeof(LoadTerrain2));
			cam = Obj("Camera", typeof(Camera), typeof(Scene_Game), typeof(RadarSystem), typeof(CameraZoom));
			cam.tag = "MainCamera";
			game = cam.GetComponent<Scene_Game>();
			GameObject i = Obj("Info", typeof(NewInfo)), label = Obj("Objective", typeof(UILabel), typeof(TweenPosition), typeof(TweenScale));
			i.tag = "Info";
			info = i.GetComponent<NewInfo>();
			info.label_objective = label.GetComponent<UILabel>();
			info.label_objective2 = Obj("Time", typeof(UILabel)).GetComponent<UILabel>();
			info.progressBar = Obj("Bar", typeof(UISlider)).GetComponent<UISlider>();
			info.data_mission = new GameObject[0];
			info.data_free = Obj("Free");
			ui = Obj("GameUI");
			GameObject joy = Obj("Joystick", typeof(UIJoystick)), attack = Obj("Button Attack", typeof(Button_Attack));
			joy.tag = "NGUI_JOYSTICK";
			joy.transform.parent = attack.transform.parent = ui.transform;
			game.gameUI = ui;
			game.menu_game = Obj("Menu");
			game.objective = Obj("Objective Window");
			game.gameOver = over = Obj("GameOver");
			over.SetActive(false);
			game.button_menu = Obj("Button Menu");
			game.label_objective = label;
			game.button_Attack = attack;
			game.texture_Move = Pad(0);
			game.texture_Zoom = Pad(0.5f);
			game.tutorial_label = new[] { "Move", "Drag_Texture_Move", "Drag_Texture_Zoom", "Attack" }.Select(n => Obj("Label " + n, typeof(UILabel))).ToArray();
			var result = Obj("Result", typeof(Label_Mission_Accomplished)).GetComponent<Label_Mission_Accomplished>();
			result.button_next = Obj("Button Next");
			result.label_misson_accomplished = done = Obj("Label Mission Accomplished");
			result.sprite_img_bar_bg = Obj("Bar Bg");
			Obj("Howl").tag = "Sound_Effect";
			overlay = Obj("Blood Overlay");
			for (int k = 0; k < 3; k++) (points[k] = Obj("Point " + k).transform).position = new Vector3(k, 0, 2 * k);
			var create = Obj("Create_Player", typeof(Create_Player)).GetComponent<Create_Player>();
			create.create_position = points;
			GameObject wolf = Player("Wolf", typeof(ThirdPersonController), "idle", "walk", "run", "attack", "eat", "howl", "death");
			var w = wolf.GetComponent<ThirdPersonController>();
			w.attack_position = wolf.transform;
			w.attackEffect = w.HealEffect = Prefab("Effect");
			w.BloodEffect2 = overlay;
			w.eat_spped = 50;
			w.hungry = 500;
			w.staminaTime = 1;
			create.player = new[] { wolf, Player("Bunny", typeof(ThirdPersonController2), "idle", "walk", "run", "death") };
			more?.Invoke();
		});
		Run(0.02f);
	}

	static GUITexture Pad(float x)
	{
		var t = Obj("Pad", typeof(GUITexture)).GetComponent<GUITexture>();
		t.transform.position = new Vector3(x, 0, 0);
		t.pixelInset = new Rect(0, 0, 480, 640);
		return t;
	}

	[Fact]
	public void StageStartDownloadsTheTerrainAndPlacesTheSavedWolfAtTheMissionPoint()
	{
		string root = Path.Combine(Dir, "host"), dir = Path.Combine(root, "LifeOfWolf2014");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "Terrain_v1.1.unity3d"), "GameObject Terrain\n");
		using var host = new AssetHost(root, 0);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + host.Port);
		PlayerPrefs.SetString("SELECTE_ANIMAL_WOLF", "STANDARD_WOLF_2");
		Stage(0, 2, typeof(LoadTerrain), () =>
		{
			Set(GameObject.Find("Start").GetComponent<LoadTerrain>(), "name", "Terrain");
			den = Obj("Den", typeof(Player_Position));
			den.GetComponent<Player_Position>().position = points;
			cam.name = "Main Camera";
		});
		Assert.Equal(0, Time.timeScale);
		Assert.Null(GameObject.Find("Terrain(Clone)"));
		Run(0.1f);
		Assert.NotNull(GameObject.Find("Terrain(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Objective: Hunt Rabbit 0/3", info.label_objective.text);
		GameObject p = Hero();
		Assert.Equal("Wolf(Clone)", p.name);
		Assert.Equal(points[2].position, p.transform.position);
		Assert.Equal("STANDARD_WOLF_2", Skin(p));
		Assert.Same(p, Get<GameObject>(game, "player"));
		Assert.Same(p, info.player);
		Assert.Null(GameObject.Find("Create_Player"));
		Assert.False(game.menu_game.activeSelf);
		Assert.Equal(points[2].position, den.transform.position);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void RabbitPlayerWearsItsSavedSkin()
	{
		PlayerPrefs.SetInt("SELECTE_ANIMAL", 1);
		PlayerPrefs.SetString("SELECTE_ANIMAL_RABBIT", "Rabbit_3");
		Stage(2, 0, null, () => cam.name = "Main Camera");
		Assert.Equal("Bunny(Clone)", Hero().name);
		Assert.Equal("Rabbit_3", Skin(Hero()));
		Assert.Equal("Objective: FREE MODE", info.label_objective.text);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void TutorialLeadsFromMovingToEatingTheRabbit()
	{
		Stage(0, 0);
		Assert.Equal("MOVE", GameObject.Find("Label Move").GetComponent<UILabel>().text);
		Assert.False(game.texture_Move.enabled);
		var stick = GameObject.FindWithTag("NGUI_JOYSTICK").GetComponent<UIJoystick>();
		stick.position = new Vector2(0.5f, 0.5f);
		Run(1.1f);
		stick.position = Vector2.zero;
		Assert.True(game.texture_Move.enabled);
		foreach (float x in new[] { 100, 600 })
		{
			Assert.False(game.button_Attack.activeSelf);
			Engine.SetTouch(0, TouchPhase.Began, new Vector2(x, 100));
			Run(0.02f);
			Engine.SetTouch(0, TouchPhase.Moved, new Vector2(x + 20, 100));
			Run(0.6f);
		}
		Engine.SetTouch(0, null, Vector2.zero);
		Assert.True(game.button_Attack.activeSelf);
		Assert.Equal("Attack", GameObject.Find("Label Attack").GetComponent<UILabel>().text);
		GameObject p = Hero(), rabbit = Rabbit(p.transform.position + Vector3.forward * 0.5f, 6);
		Assert.False(cam.GetComponent<RadarSystem>().enabled);
		game.button_Attack.SendMessage("OnPress", true);
		Run(1);
		Assert.True(cam.GetComponent<RadarSystem>().enabled);
		Assert.Equal("Target", rabbit.tag);
		Run(0.7f);
		game.button_Attack.SendMessage("OnPress", false);
		Assert.False(rabbit);
		Assert.False(done.activeSelf);
		Run(2.5f);
		Assert.True(done.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("MISSION_RESULT"));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void PlayersWalkRunAndJumpAlongTheCamera()
	{
		Stage(0, 2);
		cam.transform.rotation = Quaternion.Euler(0, 90, 0);
		GameObject p = Hero();
		var t = p.GetComponent<ThirdPersonController>();
		Engine.SetInput("Vertical", 1);
		Run(1);
		Vector3 at = p.transform.position;
		Assert.True(at.x > 2 && Math.Abs(at.z - 4) < 0.01f && at.y == 0);
		Assert.True(p.animation.IsPlaying("walk"));
		Engine.SetInput("LeftShift", 1);
		Run(1);
		Assert.Equal(5, p.GetComponent<CharacterController>().velocity.magnitude, 1);
		Assert.True(p.animation.IsPlaying("run"));
		Assert.InRange(t.stamina, 1, 99);
		Engine.SetInput("LeftShift", 0);
		Engine.SetInput("Vertical", 0);
		Engine.SetInput("Jump", 1);
		Run(0.1f);
		Assert.True(p.transform.position.y > 0.1f);
		Run(1);
		Assert.Equal(0, p.transform.position.y);
		PlayerPrefs.SetInt("SELECTE_ANIMAL", 1);
		Stage(2, 0);
		cam.transform.rotation = Quaternion.Euler(0, 90, 0);
		Engine.SetInput("Vertical", 1);
		Run(1);
		at = Hero().transform.position;
		Assert.True(at.x > 1 && Math.Abs(at.z) < 0.01f && at.y == 0);
		Assert.True(Hero().animation.IsPlaying("walk"));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void AttackKillsRabbitsInReachAndTheThirdEndsTheHunt()
	{
		Stage(0, 2);
		GameObject p = Hero();
		GameObject[] rabbits = Enumerable.Range(0, 3).Select(k => Rabbit(p.transform.position + new Vector3(0.3f * k, 0, 0.5f), 3)).ToArray();
		Run(0.02f);
		string[] skins = rabbits.Select(Skin).ToArray();
		game.button_Attack.SendMessage("OnPress", true);
		Run(0.6f);
		Assert.Equal("3", GameObject.Find("FloatingText(Clone)").GetComponent<UILabel>().text);
		Assert.NotNull(GameObject.Find("BloodEffect(Clone)"));
		int dead = Array.FindIndex(rabbits, r => !r);
		Assert.Equal(2, rabbits.Count(r => r));
		Assert.Equal(skins[dead], Skin(GameObject.Find("Carcass(Clone)")));
		Assert.Equal("Objective: Hunt Rabbit 1/3", info.label_objective.text);
		Run(2.1f);
		Assert.Equal(0, rabbits.Count(r => r));
		Assert.Equal("Objective: Hunt Rabbit 3/3", info.label_objective.text);
		Assert.Equal(3, PlayerPrefs.GetInt("RABBIT"));
		Assert.Equal(300, PlayerPrefs.GetInt("POINTS"));
		Assert.Equal(300, PlayerPrefs.GetInt("POINTS_TOTAL"));
		Assert.True(done.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("MISSION_RESULT"));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void HitsLandOnlyInReachOnWolvesAndAttackers()
	{
		Stage(0, 2);
		GameObject p = Hero(), hare = Rabbit(p.transform.position + Vector3.forward * 0.5f, 3);
		Vector3 reach = p.transform.position + Vector3.forward * 0.5f;
		hare.GetComponent<Weak_Animal_AI>().maxRange = 10;
		Run(1);
		game.button_Attack.SendMessage("OnPress", true);
		Run(0.6f);
		Assert.Equal(3, hare.GetComponent<Weak_Animal_AI>().health);
		Assert.Null(GameObject.Find("FloatingText(Clone)"));
		GameObject wolf = Animal("Enemy", typeof(AiBehaviorsGetHit), reach, 3);
		wolf.GetComponent<AiBehaviorsGetHit>().type = 98;
		Run(0.02f);
		string skin = Skin(wolf);
		Run(1);
		Assert.False(wolf);
		Assert.Equal(skin, Skin(GameObject.Find("Carcass(Clone)")));
		Assert.Equal(1, PlayerPrefs.GetInt("ENEMYWOLF"));
		GameObject cat = Animal("Leopard", typeof(Attack_Animal_AI), reach, 3, "idle", "walk", "run", "attack", "death");
		var ai = cat.GetComponent<Attack_Animal_AI>();
		ai.idleAnimation1 = ai.idleAnimation2 = ai.idleAnimation;
		ai.type = 93;
		ai.passive_flag = true;
		Run(1);
		Assert.False(cat);
		Assert.Equal(1, PlayerPrefs.GetInt("LEOPARD"));
		Assert.Equal(0, Engine.ErrorCount);
	}

	class Waker : MonoBehaviour
	{
		public int woke;
		void CheckForPlayers() { woke++; }
	}

	[Fact]
	public void EatingACarcassZoomsHealsAndRemovesItAndWakesTheAnimals()
	{
		Stage(0, 2);
		GameObject p = Hero();
		var t = p.GetComponent<ThirdPersonController>();
		t.hp = 50;
		var pack = Obj("Pack", typeof(AIBehaviors), typeof(Waker)).GetComponent<Waker>();
		GameObject c = Put(Carcass(), p.transform.position + Vector3.forward * 0.5f);
		Run(1);
		Assert.InRange(t.eat, 40, 50);
		Assert.True(overlay.activeSelf);
		Assert.True(cam.camera.fieldOfView < 50);
		int woke = pack.woke;
		Run(1.2f);
		Assert.False(c);
		Assert.Equal(60, t.hp);
		Assert.Equal(woke + 1, pack.woke);
		Assert.False(overlay.activeSelf);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void UneatenCarcassesGoAfterTheirTime()
	{
		Stage(0, 2);
		GameObject prefab = Carcass();
		var r = prefab.GetComponent<Ragdoll_Animal>();
		r.time_destroy = 1;
		r.time_destroy_max = 2;
		r.eat_flag = false;
		GameObject left = Put(prefab, new Vector3(5, 0, 0));
		r.eat_flag = true;
		GameObject near = Put(prefab, new Vector3(20, 0, 20)), far = Put(prefab, new Vector3(50, 0, 0));
		Run(1.1f);
		Assert.False(left);
		Assert.True(near && far);
		Run(1);
		Assert.True(near);
		Assert.False(far);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void DeathEndsTheGameAndLeavesTheRagdoll()
	{
		Stage(0, 2);
		PlayerPrefs.SetInt("MISSION_RESULT", 1);
		var pack = Obj("Pack", typeof(AIBehaviors)).GetComponent<AIBehaviors>();
		GameObject p = Hero();
		p.SendMessage("Damage", 60f);
		Run(0.02f);
		Assert.False(over.activeSelf);
		p.SendMessage("Damage", 60f);
		Run(0.02f);
		Assert.True(over.activeSelf);
		Assert.False(ui.activeSelf);
		Assert.Equal("Idle", pack.currentState);
		Assert.False(pack.isActive);
		Assert.Equal(0, PlayerPrefs.GetInt("MISSION_RESULT"));
		Assert.False(p);
		Assert.Equal("WolfRagdoll(Clone)", Hero().name);
		Assert.Equal("STANDARD_WOLF_0", Skin(Hero()));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void InMission18DeathCountsAsSuccessAlsoThroughCharactersStatus()
	{
		Stage(0, 18);
		var s = Obj("Calf", typeof(Characters_Status)).GetComponent<Characters_Status>();
		s.BloodEffect = Prefab("BloodEffect");
		s.SendMessage("Damage", 60f);
		Assert.False(done.activeSelf);
		s.SendMessage("Damage", 60f);
		Assert.True(done.activeSelf);
		Assert.False(over.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("MISSION_RESULT"));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void DefenceAndHealingAreCapped()
	{
		PlayerPrefs.SetInt("ANIMAL_STATUS_LEVEL 01", 30);
		Stage(0, 2);
		var t = Hero().GetComponent<ThirdPersonController>();
		t.SendMessage("Damage", 10f);
		Assert.NotNull(GameObject.Find("BloodEffect(Clone)"));
		Assert.Equal(100, t.hp);
		t.hp = 90;
		t.SendMessage("Set_HP", 30f);
		Assert.Equal(100, t.hp);
	}
}
