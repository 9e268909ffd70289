/*
 * Builds small scenes of game scripts, drives them with SendMessage, Engine.SetInput and timed Run
 * calls, and asserts on transforms, GUI draws, materials and audio state. Each test ends by
 * requiring Engine.ErrorCount to be zero, so an error logged by any script during the run fails
 * the test even when every other assert passes. The expected numbers assume frames of 0.02 s, as
 * the 50 FPS reading and the note on the water offsets show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Cameras, the health bars over characters and the small screen and sound effects.
public class EffectTests : Play
{
	static void Near(float expected, float actual, float within = 0.01f) { Assert.InRange(actual, expected - within, expected + within); }

	[Fact]
	public void CamerasFollowTheirMessagesAndInput()
	{
		GameObject orbit = null, zoom = null, rpg = null, fly = null, spun = null, drag = null, spin = null, spinRb = null;
		Scene(() =>
		{
			orbit = Obj("Orbit", typeof(Camera), typeof(CameraMove));
			zoom = Obj("Zoom", typeof(Camera), typeof(CameraZoom));
			rpg = Obj("Rpg", typeof(SimpleRpgCamera), typeof(MobileSimpleRpgCamera), typeof(CameraCheck));
			fly = Obj("Fly", typeof(FlyThrough));
			spun = Obj("Model");
			drag = Obj("Drag", typeof(SpinWithMouse));
			drag.GetComponent<SpinWithMouse>().target = spun.transform;
			spin = Obj("Spin", typeof(Spin));
			spinRb = Obj("SpinRb", typeof(Rigidbody), typeof(Spin));
		});
		Transform target = Obj("Target").transform;
		target.position = new Vector3(5, 0, 5);
		orbit.SendMessage("SetTarget", target);
		orbit.SendMessage("SetDistance", 50f);
		orbit.SendMessage("SetPosition", new Vector3(0, 100, 0));
		Assert.Equal(new Vector3(0, 100, 0), orbit.transform.position);
		zoom.SendMessage("StartZoom");
		Engine.SetInput("Vertical", 1);
		Engine.SetInput("Mouse X", 6);
		drag.SendMessage("OnDrag", new Vector2(10, 0));
		// Input is set before this single 0.02 s run and cleared right after, so fly and the drag
		// see exactly one frame of Vertical = 1 and Mouse X = 6.
		Run(0.02f);
		Engine.SetInput("Vertical", 0);
		Engine.SetInput("Mouse X", 0);
		Assert.Equal(new Vector3(15, 0, 0), fly.transform.position);
		// A drag of 10 along x must leave the model at 355°, that is 5° back from its starting yaw
		// of zero.
		Assert.Equal(355, spun.transform.eulerAngles.y, 2);
		// After the first frame, CameraCheck's object must have its SimpleRpgCamera turned off and
		// its MobileSimpleRpgCamera left on.
		Assert.False(rpg.GetComponent<SimpleRpgCamera>().enabled);
		Assert.True(rpg.GetComponent<MobileSimpleRpgCamera>().enabled);
		Run(3);
		// The orbit camera must settle 10 units from the target, both in its private distance
		// field and in measured position, even though SetDistance asked for 50.
		Near(10, Get<float>(orbit.GetComponent<CameraMove>(), "distance"));
		Near(10, (orbit.transform.position - target.position).magnitude);
		Near(20, zoom.camera.fieldOfView, 2);
		// Spin is expected to turn 36° per second: after 0.02 + 3 s that is 108.72°. The Rigidbody
		// copy must match, so both paths must turn at the same rate.
		Near(36 * 3.02f, spin.transform.eulerAngles.y, 0.1f);
		Near(36 * 3.02f, spinRb.transform.eulerAngles.y, 0.1f);

		float yaw = orbit.transform.eulerAngles.y;
		orbit.SendMessage("SetRotate", true);
		zoom.SendMessage("EndZoom");
		Run(0.5f);
		// Once rotation is switched on, the yaw must advance 87.5° in 0.5 s, i.e. 175° per second.
		// The % 360 keeps the expected value in the 0 to 360 range that eulerAngles returns.
		Near((yaw + 87.5f) % 360, orbit.transform.eulerAngles.y, 0.1f);
		Run(2);
		// EndZoom must bring the field of view back from about 20 to 60 within 2.5 s.
		Near(60, zoom.camera.fieldOfView, 0.2f);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void HealthBarsShowOverNearCharactersInFrontAndGoAtZero()
	{
		GameObject cam = null, front = null;
		Scene(() =>
		{
			Obj("Player").tag = "Player";
			cam = Obj("Camera", typeof(Camera), typeof(CharacterHUD_OnOff), typeof(RadarArrows));
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -3);
			var bar = new Texture2D(40, 5) { name = "hp" };
			// Three animals at z = 5, -6 and 30 against a camera at z = -3: one is close and in
			// front, one is behind the camera, and one is 33 units away.
			foreach (float z in new[] { 5f, -6f, 30f })
			{
				GameObject g = Obj("Animal" + z, typeof(Characters_Status), typeof(CharacterHUD));
				g.transform.position = new Vector3(0, 0, z);
				var st = g.GetComponent<Characters_Status>();
				st.hp = 50;
				st.BloodEffect = Prefab("Blood");
				g.GetComponent<CharacterHUD>().character6 = st;
				g.GetComponent<CharacterHUD>().Bar_hp = bar;
				if (z == 5) front = g;
			}
		});
		Run(0.02f);
		// Only the z = 5 animal is drawn. The 40-pixel texture is drawn 20 wide at hp 50, at a
		// fixed screen spot.
		Assert.Equal(new[] { "hp (x:459.00, y:340.00, width:20.00, height:5.00)" }, Engine.Drawn.Select(d => d.Value.name + " " + d.Key));
		cam.SendMessage("CharacterHUD_SetOnOff", false);
		Run(0.02f);
		Assert.Empty(Engine.Drawn);
		// Turning the HUD off through the message must also disable RadarArrows on the same
		// camera, and turning it on must enable it again.
		Assert.False(cam.GetComponent<RadarArrows>().enabled);
		cam.SendMessage("CharacterHUD_SetOnOff", true);
		Run(0.02f);
		Assert.Single(Engine.Drawn);
		Assert.True(cam.GetComponent<RadarArrows>().enabled);
		// Damage of 50 takes hp from 50 to zero. Within 0.04 s the CharacterHUD component must be
		// gone and nothing must be drawn.
		front.SendMessage("Damage", 50f);
		Run(0.04f);
		Assert.Null(front.GetComponent<CharacterHUD>());
		Assert.Empty(Engine.Drawn);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void OverlayAndScreenEffectsRunByFrames()
	{
		GameObject blood = null, floating = null, banner = null, water = null, sparks = null, inset = null;
		Scene(() =>
		{
			blood = Obj("Blood", typeof(MeshRenderer), typeof(Blood));
			floating = Obj("Floating", typeof(Floating3D));
			floating.GetComponent<Floating3D>().PositionDirection = new Vector3(0, 2, 0);
			floating.GetComponent<Floating3D>().PositionMult = new Vector3(0, 2, 0);
			banner = Obj("Banner", typeof(Banner));
			for (int i = 0; i < 3; i++) Obj("Ad" + i, typeof(UISprite)).transform.parent = banner.transform;
			water = Obj("Water", typeof(MeshRenderer), typeof(UVScroller_water));
			sparks = Obj("Sparks", typeof(ParticleEmitter), typeof(ParticleScale));
			sparks.particleEmitter.worldVelocity = new Vector3(0, 1, 0);
			sparks.GetComponent<ParticleScale>().particleScale = 2;
			inset = Obj("Inset", typeof(GUITexture), typeof(Drag_Texture));
			inset.guiTexture.pixelInset = new Rect(0, 10, 100, 50);
		});
		Assert.False(blood.renderer.enabled);
		blood.SendMessage("StartBlood");
		Assert.True(blood.renderer.enabled);
		Assert.Equal(0.5f, blood.renderer.material.color.a);
		// The blood keeps its 0.5 alpha through the first 0.4 s, fades by 1.0 s, and is hidden
		// with alpha at most 0.1 by 5.1 s.
		Run(0.4f);
		System.Func<int> shown = () => banner.GetComponentsInChildren<UISprite>().Count(u => u.enabled);
		// Index of the single visible ad. After a further 5.1 s in total it must have moved two
		// places on, wrapping modulo 3.
		int first = banner.GetComponentsInChildren<UISprite>().ToList().FindIndex(u => u.enabled);
		Assert.Equal(1, shown());
		Assert.Equal(0.5f, blood.renderer.material.color.a);
		Assert.Equal(new[] { 0.2f, 0.2f, 0 }, new[] { sparks.particleEmitter.minSize, sparks.particleEmitter.maxSize, sparks.particleEmitter.angularVelocity });
		// ParticleScale 2 doubles worldVelocity from (0, 1, 0) to (0, 2, 0).
		Assert.Equal(new Vector3(0, 2, 0), sparks.particleEmitter.worldVelocity);
		// Within 0.4 s Drag_Texture doubles the inset's width, height and y, and moves x to -100.
		Assert.Equal("(x:-100.00, y:20.00, width:200.00, height:100.00)", inset.guiTexture.pixelInset.ToString());
		Run(0.6f);
		Near(3, floating.transform.position.y, 0.1f);
		Near(4, floating.GetComponent<Floating3D>().PositionDirection.y);
		Vector2 main = water.renderer.material.GetTextureOffset("_MainTex"), foam = water.renderer.material.GetTextureOffset("_FoamTex");
		// The last Update ran at the start of the 50th frame, at 0.98 s.
		Assert.Equal(new[] { 0.049f, 0.098f, 0.0245f, 0.098f }, new[] { main.x, main.y, foam.x, foam.y }.Select(v => (float)System.Math.Round(v, 4)));
		Assert.True(blood.renderer.enabled && blood.renderer.material.color.a < 0.5f);
		Run(4.1f);
		Assert.Equal(1, shown());
		Assert.Equal((first + 2) % 3, banner.GetComponentsInChildren<UISprite>().ToList().FindIndex(u => u.enabled));
		Assert.False(blood.renderer.enabled);
		Assert.True(blood.renderer.material.color.a <= 0.1f);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void SoundLoopsPlayerSoundsAndFPSCounter()
	{
		GameObject music = null, player = null, fps = null;
		// song lasts 0.5 s, so BGM plays it at 0.1 s, is silent at 0.7 s, and plays again by 1.1
		// s.
		AudioClip song = new AudioClip { name = "song", length = 0.5f }, walk = new AudioClip { name = "walk" }, run = new AudioClip { name = "run" };
		Scene(() =>
		{
			music = Obj("Music", typeof(AudioSource), typeof(BGM));
			music.GetComponent<BGM>().clip = song;
			player = Obj("Wolf", typeof(PlayerSound));
			player.GetComponent<PlayerSound>().audio_clip = new[] { walk, run };
			fps = Obj("FPS", typeof(GUIText), typeof(FPS));
		});
		Run(0.1f);
		Assert.True(music.audio.isPlaying);
		Assert.Equal(song, music.audio.clip);
		Assert.Equal("", fps.GetComponent<GUIText>().text);
		Run(0.6f);
		Assert.False(music.audio.isPlaying);
		// The counter stays empty at 0.1 s and reads 50.00 FPS at 0.7 s, which matches one frame
		// per 0.02 s.
		Assert.Equal("50.00 FPS", fps.GetComponent<GUIText>().text);
		Run(0.4f);
		Assert.True(music.audio.isPlaying);

		var sound = player.GetComponent<PlayerSound>();
		// Before any clip is set, a stop does nothing and a start plays the clip.
		sound.Check_AudioPlay(1, true, false);
		Assert.False(player.audio.isPlaying);
		// As the asserts show, the arguments pick the clip (1 is run, 0 is walk), the loop flag,
		// and whether to play or stop.
		sound.Check_AudioPlay(1, true, true);
		Assert.True(player.audio.isPlaying && player.audio.loop);
		Assert.Equal(run, player.audio.clip);
		sound.Check_AudioPlay(1, true, false);
		Assert.False(player.audio.isPlaying);
		sound.Check_AudioPlay(1, true, true);
		Assert.True(player.audio.isPlaying);
		sound.Check_AudioPlay(0, false, true);
		Assert.Equal(walk, player.audio.clip);
		Assert.False(player.audio.loop);
		sound.AudioStop();
		Assert.False(player.audio.isPlaying);
		Assert.Equal(0, Engine.ErrorCount);
	}
}
