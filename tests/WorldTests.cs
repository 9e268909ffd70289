/*
 * Runs the world's creature and stage scripts over simulated frames and checks positions,
 * animation states, health and saved progress. Player adds a sphere collider and the Player tag,
 * and Bear makes an Attack_Animal_AI with animation clips and a blood prefab. Stage sets GAME_TYPE
 * 0 and the mission number, then wires NewInfo and Scene_Game to shared objective and time labels.
 * Gap gives the distance that most assertions compare against sight and flee ranges. Tests move
 * the player between Run calls, so each step shows how the scripts react on the next frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Animals, missions with a clock, pick-ups, respawns, the enemy ragdoll and the FPS walker.
public class WorldTests : Play
{
	/// <summary>
	/// A one-second clip with a name, which the IsPlaying checks look up.
	/// </summary>
	static AnimationClip Clip(string name) { return new AnimationClip { name = name, length = 1 }; }

	static GameObject Player(params System.Type[] types)
	{
		GameObject p = Obj("Player", types.Concat(new[] { typeof(SphereCollider) }).ToArray());
		p.tag = "Player";
		return p;
	}

	static float Gap(GameObject a, GameObject b) { return (a.transform.position - b.transform.position).magnitude; }

	[Fact]
	public void WeakAnimalIdlesWalksGuardsAndFleesPlayerAndPack()
	{
		GameObject player = null, wolf = null, rabbit = null;
		Weak_Animal_AI ai = null;
		Scene(() =>
		{
			wolf = Obj("Pack");
			wolf.tag = "OurWolf";
			wolf.transform.position = new Vector3(-300, 0, 0);
			rabbit = Obj("Rabbit", typeof(Weak_Animal_AI), typeof(Animation));
			rabbit.transform.position = new Vector3(40, 0, 0);
			Obj("Body", typeof(SkinnedMeshRenderer), typeof(TextureChanger)).transform.parent = rabbit.transform;
			ai = rabbit.GetComponent<Weak_Animal_AI>();
			ai.idleAnimation = Clip("idle"); ai.idleAnimation2 = Clip("guard"); ai.walkAnimation = Clip("walk"); ai.runAnimation = Clip("run");
		});
		// The rabbit starts before there is a player and finds it later.
		Run(0.02f);
		player = Player();
		var seen = new HashSet<CharacterState>();
		// 1500 frames of 0.02 s make 30 s, and the set must hold exactly idle, walking and
		// guarding, so no run starts while the player is 40 units off.
		for (int i = 0; i < 1500; i++) { Run(0.02f); seen.Add(ai._characterState); }
		Assert.Equal(new[] { CharacterState.Idle, CharacterState.Walking, CharacterState.Guarding }.OrderBy(s => s), seen.OrderBy(s => s));
		// The TextureChanger child is expected to give the body a texture whose name starts with
		// Rabbit_.
		Assert.StartsWith("Rabbit_", rabbit.GetComponentInChildren<Renderer>().material.mainTexture.name);

		// A player 2 units away must start a run that puts over 10 units between them within 3 s.
		player.transform.position = rabbit.transform.position + new Vector3(2, 0, 0);
		Run(3);
		Assert.Equal(CharacterState.Running, ai._characterState);
		Assert.True(rabbit.animation.IsPlaying("run"));
		Assert.True(Gap(player, rabbit) > 10, "flees the player: " + Gap(player, rabbit));

		// The player is sent far off, so the OurWolf-tagged pack member is the only thing left to
		// flee.
		player.transform.position = new Vector3(500, 0, 0);
		wolf.transform.position = rabbit.transform.position + new Vector3(0, 0, 2);
		Run(3);
		Assert.True(Gap(wolf, rabbit) > 10, "flees the pack: " + Gap(wolf, rabbit));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void WalkingRabbitSeesOnlyWallsOnItsMask()
	{
		GameObject wall = null;
		Weak_Animal_AI ai = null;
		Scene(() =>
		{
			Player().transform.position = new Vector3(500, 0, 0);
			GameObject rabbit = Obj("Rabbit", typeof(Weak_Animal_AI));
			Obj("Body", typeof(SkinnedMeshRenderer)).transform.parent = rabbit.transform;
			ai = rabbit.GetComponent<Weak_Animal_AI>();
			ai.type = 1;
			// The rabbit itself is the single ray origin; with identity rotation it faces +z,
			// straight at the wall 5 units ahead.
			ai.raycastPoints = new[] { rabbit.transform };
			ai.raycastMask = 1 << LayerMask.NameToLayer("Animal");
			wall = Obj("Wall", typeof(BoxCollider));
			wall.transform.position = new Vector3(0, 0, 5);
			wall.layer = LayerMask.NameToLayer("Animal");
		});
		Run(0.02f);
		ai._characterState = CharacterState.Walking;
		Run(0.02f);
		// A hit on a layer in the mask sets moveRotation_Flag so the rabbit turns.
		Assert.True(Get<bool>(ai, "moveRotation_Flag"));
		// Facing the wall again, now on a layer outside the mask.
		wall.layer = 0;
		// The rotation is reset because the first hit turned the rabbit away from the wall.
		ai.transform.rotation = Quaternion.identity;
		Run(0.02f);
		Assert.False(Get<bool>(ai, "moveRotation_Flag"));
	}

	static Attack_Animal_AI Bear(string name, Vector3 at)
	{
		GameObject bear = Obj(name, typeof(Attack_Animal_AI), typeof(CharacterController), typeof(Animation));
		bear.transform.position = at;
		Obj("Body", typeof(SkinnedMeshRenderer)).transform.parent = bear.transform;
		var ai = bear.GetComponent<Attack_Animal_AI>();
		ai.idleAnimation = ai.idleAnimation1 = ai.idleAnimation2 = Clip("idle");
		ai.walkAnimation = Clip("walk"); ai.runAnimation = Clip("run"); ai.attackAnimation = Clip("attack");
		ai.BloodEffect = Prefab("Blood");
		return ai;
	}

	[Fact]
	public void AttackAnimalWalksChasesAndBitesThePlayer()
	{
		GameObject player = null;
		Attack_Animal_AI ai = null;
		Scene(() =>
		{
			player = Player(typeof(Characters_Status));
			player.GetComponent<Characters_Status>().BloodEffect = Prefab("Blood");
			ai = Bear("Bear", new Vector3(0, 0, 50));
			// watchDistance 10 keeps the player, 50 units off, out of sight, and each bite does 10
			// damage.
			ai.watchDistance = 10; ai.freeWalkTime = 1; ai.speed = 5; ai.damage = 10;
		});
		GameObject bear = ai.gameObject;
		Run(10.5f);
		// The bear stays put through the first 10.5 s and is walking within the next second, still
		// about 50 units from the player.
		Assert.Equal(new Vector3(0, 0, 50), bear.transform.position);
		Run(1);
		Assert.True(bear.animation.IsPlaying("walk"));
		Assert.True(Gap(player, bear) is > 49 and < 51 && bear.transform.position != new Vector3(0, 0, 50), "free walk " + bear.transform.position);

		// Six units to the bear's side is inside watchDistance 10, so it must run and close to
		// under 4 units within a second.
		player.transform.position = bear.transform.position + bear.transform.right * 6;
		Run(1);
		Assert.True(bear.animation.IsPlaying("run"));
		Assert.True(Gap(player, bear) < 4, "chase " + Gap(player, bear));
		Run(2);
		Assert.True(Gap(player, bear) <= ai.attackDistance);
		// One bite of damage 10 takes the player from 100 to 90.
		Assert.Equal(90, player.GetComponent<Characters_Status>().hp);
		// The player steps to its side: it turns to face it and bites again.
		player.transform.position = bear.transform.position + bear.transform.right * 0.5f;
		Run(3.5f);
		// Within 3.5 s the second bite lands: 90 to 80.
		Assert.Equal(80, player.GetComponent<Characters_Status>().hp);
		// The player walks round it, so it turns every frame: a quick swing bites before it fades out.
		ai.attackAnimationSpeed = 2;
		for (int i = 0; i < 100; i++)
		{
			// Each frame rotates the player 0.6 degrees about the bear, 30 degrees a second and 60
			// over the 100 frames.
			player.transform.position = bear.transform.position + Quaternion.Euler(0, 0.6f, 0) * (player.transform.position - bear.transform.position);
			Run(0.02f);
		}
		Assert.True(player.GetComponent<Characters_Status>().hp < 80);
		Assert.Equal(0, Engine.ErrorCount);
	}

	// The bear turns every frame after a target kept behind it, so only a quick swing reaches its hit
	// moment (while the swing fades out) and meets the cone check.
	[Fact]
	public void AttackLandsOnlyInsideTheConeInFront()
	{
		GameObject player = null;
		Attack_Animal_AI ai = null;
		Scene(() =>
		{
			player = Player(typeof(Characters_Status));
			player.GetComponent<Characters_Status>().BloodEffect = Prefab("Blood");
			ai = Bear("Bear", Vector3.zero);
			ai.attackAnimationSpeed = 2;
		});
		Transform bear = ai.transform;
		// For the first 150 frames (3 s) the player sits half a unit behind the bear, then half a
		// unit in front.
		float side = -0.5f;
		for (int i = 0; i < 300; i++)
		{
			if (i == 150) side = 0.5f;
			player.transform.position = bear.position + bear.forward * side;
			Run(0.02f);
			// The last frame behind the bear must still find full health.
			if (i == 149) Assert.Equal(100, player.GetComponent<Characters_Status>().hp);
		}
		Assert.True(player.GetComponent<Characters_Status>().hp < 100);
	}

	[Fact]
	public void HitWakesPassiveAnimalsOfTheSameNameNearby()
	{
		Attack_Animal_AI hit = null, near = null, far = null, other = null;
		Scene(() =>
		{
			Player();
			hit = Bear("Bear", new Vector3(10, 0, 0));
			near = Bear("Bear", new Vector3(10, 0, 15));
			far = Bear("Bear", new Vector3(-15, 0, 0));
			other = Bear("Boar", new Vector3(0, 0, 10));
			// Passive bears with 3 health stay still until one is hit.
			foreach (var ai in new[] { hit, near, far, other }) { ai.passive_flag = true; ai.health = 3; }
		});
		var start = new[] { hit, near, far, other }.Select(a => a.transform.position).ToArray();
		Run(1);
		Assert.Equal(start, new[] { hit, near, far, other }.Select(a => a.transform.position));
		// One point of damage leaves the hit bear 2 health and wakes it.
		hit.gameObject.SendMessage("Damage", 1f);
		Run(1);
		Assert.Equal(2, hit.health);
		Assert.False(near.passive_flag);
		Assert.Equal("AttackAnimal", near.tag);
		// near is 15 units from the hit bear and shares its name, so it wakes, while far is 25
		// away and stays passive; the Boar, about 14.1 away, is nearer than near but has another
		// name and stays passive too.
		Assert.True(far.passive_flag && other.passive_flag);
		Assert.Equal("Untagged", far.tag);
		// Only the two woken bears have moved after a second.
		Assert.Equal(new[] { false, false, true, true }, new[] { hit, near, far, other }.Select((a, i) => a.transform.position == start[i]));
		Assert.Equal(0, Engine.ErrorCount);
	}

	// The stage as LoadTerrain2 wakes it: Info (NewInfo) and the camera's Scene_Game.
	static NewInfo Stage(int mission, out Scene_Game game)
	{
		// GAME_TYPE 0 with a mission number selects which mission the stage sets up.
		PlayerPrefs.SetInt("GAME_TYPE", 0);
		PlayerPrefs.SetInt("MISSION", mission);
		GameObject info = Obj("Info", typeof(NewInfo)), cam = Obj("Camera", typeof(Camera), typeof(Scene_Game));
		info.tag = "Info";
		cam.tag = "MainCamera";
		var ni = info.GetComponent<NewInfo>();
		game = cam.GetComponent<Scene_Game>();
		GameObject l1 = Obj("Objective", typeof(UILabel), typeof(TweenPosition), typeof(TweenScale)), l2 = Obj("Time", typeof(UILabel), typeof(TweenPosition), typeof(TweenScale));
		ni.label_objective = l1.GetComponent<UILabel>();
		ni.label_objective2 = l2.GetComponent<UILabel>();
		ni.progressBar = Obj("Bar", typeof(UISlider)).GetComponent<UISlider>();
		ni.data_mission = new GameObject[0];
		// Both scripts get the same two labels, so they write the same objective and time text.
		game.label_objective = l1; game.label_objective2 = l2;
		game.gameUI = Obj("UI"); game.menu_game = Obj("Menu"); game.button_menu = Obj("Button Menu");
		game.texture_Move = Obj("Move", typeof(GUITexture)).guiTexture;
		game.texture_Zoom = Obj("Zoom", typeof(GUITexture)).guiTexture;
		return ni;
	}

	[Fact]
	public void TimedMissionCountsDownToAccomplished()
	{
		NewInfo info = null;
		Label_Mission_Accomplished done = null;
		Scene(() =>
		{
			Scene_Game game;
			info = Stage(6, out game);
			done = Obj("Accomplished", typeof(Label_Mission_Accomplished)).GetComponent<Label_Mission_Accomplished>();
			done.button_next = Obj("Next"); done.label_misson_accomplished = Obj("Label"); done.sprite_img_bar_bg = Obj("Bg");
			// LoadTerrain2 starts the stage from the Info and camera objects made by Stage.
			Obj("Loader", typeof(LoadTerrain2));
		});
		Run(0.1f);
		// Mission 6 is a run against a 180 s clock.
		Assert.Equal("Objective: Run And Run...!", info.label_objective.text);
		Assert.Equal("Time: 180", info.label_objective2.text);
		Run(1);
		Assert.Equal("Time: 179", info.label_objective2.text);
		// After 178.1 s in all, about 1.9 s remain, so Next is still hidden; five more seconds
		// pass the end of the clock.
		Run(177);
		Assert.False(done.button_next.activeSelf);
		Run(5);
		Assert.Equal("Time: 0", info.label_objective2.text);
		Assert.True(done.button_next.activeSelf);
		// Running out the clock counts as success: MISSION_RESULT becomes 1 and Next is shown.
		Assert.Equal(1, PlayerPrefs.GetInt("MISSION_RESULT"));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void PickUpFillsTheBarWhileStayedInThenReportsAndGoes()
	{
		NewInfo info = null;
		GameObject player = null, mushroom = null;
		Scene(() =>
		{
			Scene_Game game;
			info = Stage(4, out game);
			player = Player();
			player.transform.position = new Vector3(10, 0, 0);
			mushroom = Obj("Mushroom", typeof(ManaRegenaerationEffect), typeof(SphereCollider));
			mushroom.GetComponent<SphereCollider>().isTrigger = true;
			mushroom.GetComponent<ManaRegenaerationEffect>().type = 1001;
			mushroom.GetComponent<ManaRegenaerationEffect>().searchObj = Prefab("Found");
		});
		// _NewInfo is sent by hand to set up the mission state before the player moves in.
		info.SendMessage("_NewInfo");
		// At 0.5 units the player's default sphere collider overlaps the mushroom's trigger.
		player.transform.position = new Vector3(0.5f, 0, 0);
		Run(1);
		Assert.True(info.progressBar.gameObject.activeSelf);
		// One second inside fills about a third of the bar, so a full find takes about 3 s.
		Assert.InRange(info.progressBar.sliderValue, 0.3f, 0.34f);
		player.transform.position = new Vector3(10, 0, 0);
		Run(0.1f);
		// Leaving the trigger resets the bar to 0 and hides it without counting a find.
		Assert.Equal(0, info.progressBar.sliderValue);
		Assert.False(info.progressBar.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("TARGET"));

		player.transform.position = new Vector3(0.5f, 0, 0);
		// Frames of 0.05 s hold two or three physics steps; the find still counts once.
		Engine.FrameTime = 0.05f;
		Run(3.1f);
		// A full stay counts one find: TARGET 1, objective 1/5 and 300 points; the mushroom is
		// destroyed and its Found prefab spawned where it stood, at the origin.
		Assert.Equal(1, PlayerPrefs.GetInt("TARGET"));
		Assert.Equal("Objective: Search Hunt Area 1/5", info.label_objective.text);
		Assert.Equal(300, PlayerPrefs.GetInt("POINTS"));
		Assert.True(mushroom == null);
		Assert.Equal(Vector3.zero, GameObject.Find("Found(Clone)").transform.position);
		Assert.False(info.progressBar.gameObject.activeSelf);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void RespawnWaitsForDelayAndAbsentPlayerAndTagsMission23Wolves()
	{
		NewInfo info = null;
		GameObject player = null;
		Scene(() =>
		{
			Scene_Game game;
			info = Stage(23, out game);
			player = Player();
			player.transform.position = new Vector3(40, 0, 0);
			var spawn = Obj("Spawn", typeof(Respawn_Animal)).GetComponent<Respawn_Animal>();
			// The spawned object is named after the prefab with (Clone) added, which the Find
			// calls below look up.
			spawn.animal = Prefab("Beast_Wolf Attack Follow", typeof(AIBehaviors));
			spawn.create_flag = true;
			// Respawn waits 5 s and, as the test shows, only while the player is away, 40 units
			// off here.
			spawn.create_time_delay = 5;
		});
		info.SendMessage("_NewInfo");
		info.SendMessage("SetTarget", player);
		const string wolf = "Beast_Wolf Attack Follow(Clone)";
		Run(0.1f);
		// In mission 23 a wolf spawns within 0.1 s and is tagged Target.
		Assert.Equal("Target", GameObject.Find(wolf).tag);
		Object.Destroy(GameObject.Find(wolf));
		// At 4 s the 5 s delay has not run out.
		Run(4);
		Assert.Null(GameObject.Find(wolf));
		player.transform.position = new Vector3(10, 0, 0);
		// By 6 s the delay is over, but with the player only 10 units off no wolf appears.
		Run(2);
		Assert.Null(GameObject.Find(wolf));
		player.transform.position = new Vector3(40, 0, 0);
		Run(0.1f);
		// With the player back at 40 the wolf respawns within 0.1 s, and exactly one Target
		// exists.
		Assert.Equal("Target", GameObject.Find(wolf).tag);
		Assert.Single(GameObject.FindGameObjectsWithTag("Target"));
		Assert.Equal(0, Engine.ErrorCount);
	}

	/// <summary>
	/// Stands in for the wolf AI and counts CheckForPlayers calls instead of looking for players.
	/// </summary>
	public class CheckWatch : AiBehaviorsCheckForPlayers
	{
		public int checks;
		public override void CheckForPlayers() { checks++; }
	}

	[Fact]
	public void WolfRagdollWakesTheAIAfterOneSecondAndGoesTenLater()
	{
		GameObject ragdoll = null;
		CheckWatch ai = null;
		Scene(() =>
		{
			ragdoll = Obj("Ragdoll", typeof(Wolf_Ragdoll));
			ai = Obj("Wolf", typeof(CheckWatch)).GetComponent<CheckWatch>();
		});
		Run(0.9f);
		// No check happens before the ragdoll's first second.
		Assert.Equal(0, ai.checks);
		// One check from the AI's own Start, one from the ragdoll's CheckForPlayers message.
		Run(0.2f);
		Assert.Equal(2, ai.checks);
		Run(9.8f);
		Assert.True(ragdoll != null);
		Run(0.2f);
		// The ragdoll is gone between 10.9 s and 11.1 s, about ten seconds after it woke the AI,
		// and no further checks come.
		Assert.True(ragdoll == null);
		Assert.Equal(2, ai.checks);
	}

	[Fact]
	public void FPSWalkerWalksWhereItFacesOnTheGroundAndJumps()
	{
		GameObject walker = null;
		Scene(() =>
		{
			walker = Obj("Walker", typeof(FPSInputController));
			// It starts one unit above the ground, turned 90 degrees so that its forward is +x.
			walker.transform.position = new Vector3(0, 1, 0);
			walker.transform.rotation = Quaternion.Euler(0, 90, 0);
		});
		Engine.SetInput("Vertical", 1);
		Run(1);
		Engine.SetInput("Vertical", 0);
		Run(0.02f);
		Vector3 p = walker.transform.position;
		Assert.Equal(0, p.y);
		// One second of Vertical 1 moves it 5.5 to 6.1 units along +x and almost none along z,
		// while it drops to the ground at y 0.
		Assert.InRange(p.x, 5.5f, 6.1f);
		Assert.InRange(p.z, -0.01f, 0.01f);
		Engine.SetInput("Jump", 1);
		Run(0.2f);
		// Holding Jump lifts it above 0.5 within 0.2 s.
		Assert.True(walker.transform.position.y > 0.5f);
		Engine.SetInput("Jump", 0);
		Run(1);
		Assert.Equal(0, walker.transform.position.y);
		// With no Vertical input it lands back at y 0 at the same x.
		Assert.Equal(p.x, walker.transform.position.x, 3);
	}
}
