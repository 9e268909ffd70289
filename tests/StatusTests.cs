/*
 * Tests the animal choice and status scene. It covers browsing two animal lists with the camera,
 * saving the choice, buying an animal through billing events, and spending points on levels that
 * the in-play controllers then read. Build makes a fresh Scene_Animals with 35 named animals and
 * its labels and buttons wired by reflection, then runs one frame so its start-up logic has run.
 * PlayerPrefs persist across Build calls within a test, so a choice saved in one scene is what the
 * next one opens on.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StatusTests : Play
{
	GameObject go;
	Scene_Animals shop;
	CameraMove cam;
	Transform[] animals;
	GameObject[] status, result;

	/// <summary>
	/// Reads a private static field of Unibiller, used here for the billing event delegates.
	/// </summary>
	static FieldInfo Event(string name) { return typeof(Unibiller).GetField(name, BindingFlags.Static | BindingFlags.NonPublic); }
	static GameObject Label(string name) { return Obj(name, typeof(UILabel), typeof(FloatingText)); }
	static string Text(GameObject g) { return g.GetComponent<UILabel>().text; }
	/// <summary>
	/// Reads a GameObject field of the shop scene by name.
	/// </summary>
	GameObject F(string field) { return Get<GameObject>(shop, field); }

	// The animal choice scene. Billing events outlive a scene, so earlier handlers are dropped first.
	void Build()
	{
		foreach (string e in new[] { "onBillerReady", "onPurchaseFailed", "onPurchaseComplete" })
			Event(e).SetValue(null, null);
		Scene(() =>
		{
			GameObject c = Obj("Camera", typeof(Camera), typeof(CameraMove));
			c.tag = "MainCamera";
			cam = c.GetComponent<CameraMove>();
			go = Obj("Animals", typeof(Scene_Animals), typeof(MoveScene));
			shop = go.GetComponent<Scene_Animals>();
			// Indices run 0..34, so the 17 attackers and the 18 escape animals share one array.
			Set(shop, "animals", animals = Enumerable.Range(0, 35).Select(i => Obj("Animal" + i).transform).ToArray());
			Set(shop, "animals_name", Enumerable.Range(0, 35).Select(i => "A" + i).ToArray());
			foreach (string f in new[] { "animal_label", "button_escape_animals_label", "button_attack_animals_label", "label_animal_status_title" })
				Set(shop, f, Label(f));
			foreach (string f in new[] { "button_buy", "button_next", "button_lock", "obj_select_animals", "obj_animal_status", "obj_levelup", "button_attack_levelUp" })
				Set(shop, f, Obj(f));
			Set(shop, "label_levelupResult", result = new[] { Obj("Failed"), Obj("Done") });
			Set(shop, "label_animal_status", status = Enumerable.Range(0, 4).Select(i => Label("Status" + i)).ToArray());
		});
		// One frame lets the scene pick its camera target and labels before the tests read them.
		Run(0.02f);
	}

	[Fact]
	public void AnimalChoiceAimsTheCameraAndSavesTheAnimal()
	{
		PlayerPrefs.SetInt("GAME_TYPE", 1);
		PlayerPrefs.SetInt("OPEN_MISSION", 3);
		Build();
		// With no saved choice the escape list opens on its first animal, 17, at camera distance
		// 1.
		Assert.Same(animals[17], cam.target);
		Assert.Equal(1f, cam.distance);
		Assert.Equal("A17", Text(F("animal_label")));
		Assert.Equal(Color.yellow, F("button_escape_animals_label").GetComponent<UILabel>().color);
		Assert.Equal("Rabbit_2", PlayerPrefs.GetString("SELECTE_ANIMAL_RABBIT"));
		Assert.True(F("button_buy").activeSelf);
		Assert.False(F("button_next").activeSelf);
		go.SendMessage("Button_Attack_Animals");
		// Switching to the attack list and stepping right goes from 0 to 1; that list uses
		// distance 2.3 and saves SELECTE_ANIMAL as 0.
		go.SendMessage("Button_Animals_Right");
		Assert.Same(animals[1], cam.target);
		Assert.Equal(2.3f, cam.distance);
		Assert.Equal("A1", Text(F("animal_label")));
		Assert.Equal(Color.yellow, F("button_attack_animals_label").GetComponent<UILabel>().color);
		Assert.Equal(Color.white, F("button_escape_animals_label").GetComponent<UILabel>().color);
		Assert.Equal(1, PlayerPrefs.GetInt("SELECT_ANIMAL_CUR"));
		Assert.Equal(0, PlayerPrefs.GetInt("SELECTE_ANIMAL"));
		Assert.Equal("STANDARD_WOLF_1", PlayerPrefs.GetString("SELECTE_ANIMAL_WOLF"));
		Assert.False(F("button_buy").activeSelf);
		Assert.True(F("button_next").activeSelf);
		go.SendMessage("Button_Next");
		Run(2.1f);
		PlayerPrefs.SetInt("GAME_TYPE", 2);
		PlayerPrefs.SetInt("OPEN_HUNT_ANIMALS", 1);
		Build();
		// GAME_TYPE 2 reopens on animal 1 because the SELECT_ANIMAL_CUR saved earlier in this test
		// still holds 1.
		Assert.Same(animals[1], cam.target);
		go.SendMessage("Button_Next");
		Run(2.1f);
		Build();
		go.SendMessage("Button_Back");
		Run(2.1f);
		// GAME_TYPE 1 with OPEN_MISSION 3 loads Scene 3, GAME_TYPE 2 with OPEN_HUNT_ANIMALS 1
		// loads Scene 2, and Back with GAME_TYPE 2 loads Scene Open Hunt Animals.
		Assert.Equal(new[] { "Scene 3", "Scene 2", "Scene Open Hunt Animals" }, Levels);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact] // Escape animals are 17..34, attackers 0..16, each list wraps
	public void AnimalListsWrapAround()
	{
		Build();
		// Escape list from 17: right 18, left 17, left wraps to 34, left 33, right 34; one more
		// right wraps back to 17.
		foreach (string b in new[] { "Right", "Left", "Left", "Left", "Right" }) go.SendMessage("Button_Animals_" + b);
		Assert.Same(animals[34], cam.target);
		go.SendMessage("Button_Animals_Right");
		Assert.Equal(17, PlayerPrefs.GetInt("SELECT_ANIMAL_CUR"));
		go.SendMessage("Button_Attack_Animals");
		// Attack list from 0: right 1, left 0, left wraps to 16, left 15, right 16; one more right
		// wraps to 0.
		foreach (string b in new[] { "Right", "Left", "Left", "Left", "Right" }) go.SendMessage("Button_Animals_" + b);
		Assert.Same(animals[16], cam.target);
		go.SendMessage("Button_Animals_Right");
		Assert.Equal(0, PlayerPrefs.GetInt("SELECT_ANIMAL_CUR"));
	}

	[Fact]
	public void PurchaseUnlocksOnlyWhenCompleted()
	{
		Build();
		// The billing setup is expected to report 32 purchasable items.
		Assert.Contains("items: 32", Log);
		PurchasableItem item = Unibiller.AllPurchasableItems[14];
		go.SendMessage("Button_Buy");
		go.SendMessage("Button_Restore");
		Assert.Contains("Purchase failed: " + item.Id, Log);
		// A failed buy or restore must leave the item's pref at 0 and keep Buy shown.
		Assert.Equal(0, PlayerPrefs.GetInt(item.Id));
		Assert.True(F("button_buy").activeSelf);
		Assert.False(F("button_next").activeSelf);
		// The one completed purchase among the tests.
		((Action<PurchasableItem>)Event("onPurchaseComplete").GetValue(null))(item);
		Assert.Equal(1, PlayerPrefs.GetInt(item.Id));
		Assert.False(F("button_buy").activeSelf);
		Assert.True(F("button_next").activeSelf);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void StatusScreenLevelsUpWithPoints()
	{
		PlayerPrefs.SetInt("GAME_TYPE", 3);
		PlayerPrefs.SetInt("SELECT_ANIMALS_FOCUS", 1);
		// Focus 1 with attack animal 16 makes Next open the status page for A16.
		PlayerPrefs.SetInt("SELECT_ANIMAL_CUR_ATTACK", 16);
		PlayerPrefs.SetInt("POINTS_TOTAL", 20000);
		Build();
		go.SendMessage("Button_Next");
		Assert.False(F("obj_select_animals").activeSelf);
		Assert.Equal("A16", Text(F("label_animal_status_title")));
		Assert.True(F("button_attack_levelUp").activeSelf);
		// At 20000 points each level-1 cost is shown (attack 14800, defence 13800, move 12800),
		// and the attack upgrade button shows because 20000 covers 14800.
		Assert.Contains("ATTACK[-]     [ffaa00]Lv1[-]   [ff0022]14800 point", Text(status[0]));
		Assert.Contains("DEFENCE[-]   [ffaa00]Lv1[-]   [ff0022]13800 point", Text(status[1]));
		Assert.Contains("MOVE[-]       [ffaa00]Lv1[-]   [ff0022]12800 point", Text(status[2]));
		Assert.Contains("20000 point", Text(status[3]));
		go.SendMessage("Button_Attack");
		Assert.True(result[1].activeSelf);
		Assert.False(result[0].activeSelf);
		// 20000 - 14800 leaves 5200, and level 1 is saved under key 160: animal 16 followed by
		// stat 0.
		Assert.Equal(5200, PlayerPrefs.GetInt("POINTS_TOTAL"));
		Assert.Equal(1, PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL 160"));
		// The level-up panel stays up about 3 s before the status page returns, with attack at
		// level 2 and a next cost of 19600.
		Run(2.9f);
		Assert.True(F("obj_levelup").activeSelf);
		Run(0.2f);
		Assert.False(F("obj_levelup").activeSelf);
		Assert.True(F("obj_animal_status").activeSelf);
		Assert.Contains("Lv2[-]   [ff0022]19600 point", Text(status[0]));
		Assert.Contains("5200 point", Text(status[3]));
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact] // Too few points fail and spend nothing
	public void LevelUpWithTooFewPointsFails()
	{
		PlayerPrefs.SetInt("GAME_TYPE", 3);
		// 12799 is one point below the cheapest cost, move at 12800, so every upgrade fails.
		PlayerPrefs.SetInt("POINTS_TOTAL", 12799);
		Build();
		go.SendMessage("Button_Next");
		Assert.False(F("button_attack_levelUp").activeSelf);
		go.SendMessage("Button_Move");
		Assert.True(result[0].activeSelf);
		Assert.False(result[1].activeSelf);
		Assert.Equal(12799, PlayerPrefs.GetInt("POINTS_TOTAL"));
		// Key 172 is animal 17, the escape list default, followed by stat 2 for move.
		Assert.Equal(0, PlayerPrefs.GetInt("ANIMAL_STATUS_LEVEL 172"));
		Run(3);
		Assert.Contains("MOVE[-]       [ffaa00]Lv1[-]", Text(status[2]));
	}

	[Fact] // The levels of the chosen animal in play
	public void LevelsRaiseThePlayersInPlay()
	{
		PlayerPrefs.SetInt("SELECT_ANIMAL_CUR", 5);
		// Levels 2, 4 and 3 for stats 0, 1 and 2 of animal 5, keyed as in the status test.
		PlayerPrefs.SetInt("ANIMAL_STATUS_LEVEL 50", 2);
		PlayerPrefs.SetInt("ANIMAL_STATUS_LEVEL 51", 4);
		PlayerPrefs.SetInt("ANIMAL_STATUS_LEVEL 52", 3);
		GameObject blood = Prefab("Blood");
		ThirdPersonController wolf = null;
		ThirdPersonController2 prey = null;
		Scene(() =>
		{
			Obj("Joystick", typeof(UIJoystick)).tag = "NGUI_JOYSTICK";
			Obj("Button Attack");
			Obj("Camera", typeof(Camera)).tag = "MainCamera";
			wolf = Obj("Wolf", typeof(ThirdPersonController)).GetComponent<ThirdPersonController>();
			prey = Obj("Prey", typeof(ThirdPersonController2)).GetComponent<ThirdPersonController2>();
			wolf.BloodEffect = prey.BloodEffect = blood;
		});
		Run(0.1f);
		Assert.Equal(3.6f, wolf.damage, 4);
		Assert.Equal(6.3f, wolf.runSpeed, 4);
		// Both controllers read the same saved levels, so they get the same run speed and the same
		// hp after the same 10-point hit.
		Assert.Equal(6.3f, prey.runSpeed, 4);
		wolf.gameObject.SendMessage("Damage", 10f);
		prey.gameObject.SendMessage("Damage", 10f);
		Assert.Equal(92f, wolf.hp, 4);
		Assert.Equal(92f, prey.hp, 4);
		Assert.Equal(0, Engine.ErrorCount);
	}
}
