/*
 * Plays the scenes through Program.Run, as typed commands, or frame by frame through Engine.Frame,
 * and checks sprites, tags, alphas, levels and the lines written to standard output. The
 * constructor sends Console output into a StringWriter, so sound, AdMob and error lines can be
 * asserted, and it registers the scenes; each test then loads its own scene, which clears the
 * previous objects and timers. The helpers search by name or stack tag on every call, because
 * black-tile taps retag the rows. NewMonsters reports each monster object once per test through
 * the seen set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// Collects AudioSource.Play lines, Debug.Log lines and the start's messages for the whole
	/// test.
	/// </summary>
	StringWriter output = new StringWriter();
	/// <summary>
	/// Monsters already reported; HashSet.Add gives false for these, which filters them out.
	/// </summary>
	HashSet<GameObject> seen = new HashSet<GameObject>();

	/// <summary>
	/// xUnit makes a new instance per test, so output and seen start empty, but Console and the
	/// engine lists are shared by the whole process.
	/// </summary>
	public GameTests () {
		Console.SetOut(output);
		Program.Register();
	}

	static string Sprite (string name) { return GameObject.Find(name).GetComponent<UISprite>().spriteName; }
	static bool Alive () { return GameObject.Find("player").GetComponent<CollisionPlayer>().bGameState; }
	static bool Taps () { return GameObject.Find("TileManager").GetComponent<BricksLoop>().bTouchTileState; }
	static int Level () { return GameObject.Find("GM").GetComponent<GameManager>().iLevel; }
	static GameObject Row (int stack) { return GameObject.FindWithTag("stack" + stack); }

	static GameObject Tile (GameObject row, bool black) {
		// Picks the first tile whose TileBlack presence matches: true gives the row's black tile,
		// false its first white one.
		return Enumerable.Range(0, 4).Select(i => row.transform.Find(i.ToString()).gameObject).First(tile => (tile.GetComponent<TileBlack>() != null) == black);
	}

	/// <summary>
	/// Goes through Program.Run, so one frame passes before the tap lands on the stack2 row.
	/// </summary>
	static void TapTile (bool black) { Program.Run("tap " + Tile(Row(2), black).name); }

	static void FramesUntil (Func<bool> done) {
		for (int frames = 0; !done(); frames++) {
			// 900 frames is 15 s of game time, the most any wait here may take.
			Assert.True(frames < 900);
			Engine.Frame();
		}
	}

	List<GameObject> NewMonsters () {
		// ToList runs the filter at once, so seen is updated on this call.
		return Engine.objects.Where(go => go.GetComponent<Monsters>() != null && seen.Add(go)).ToList();
	}

	static List<string> SpritesUntil (GameObject go, Func<bool> done) {
		List<string> sprites = new List<string>();
		// Only changes are kept, so a sprite shown for several frames appears once.
		for (int i = 0; i < 900 && !done(); i++) {
			Engine.Frame();
			string sprite = go.GetComponent<UISprite>().spriteName;
			if (sprites.LastOrDefault() != sprite) sprites.Add(sprite);
		}
		return sprites;
	}

	void StartPlaying () {
		Program.Run("load play");
		Program.Run("wait 3.5");
		Program.Run("tap GUI_Ready");
	}

	[Fact]
	public void IntroShotExplodesTheMonsterAndLoadsPlay () {
		Program.Run("load intro");
		GameObject monster = GameObject.Find("slime"), white = GameObject.Find("white");
		Program.Run("tap screen");
		Assert.Equal("player_sprite_fire", Sprite("player"));
		Assert.Contains(Engine.objects, go => go.tag == "9");
		Assert.Contains("sound: shot", output.ToString());
		// 0.13 s rounds to 8 frames.
		Program.Run("wait 0.13");
		Assert.Equal("player_sprite_normal", Sprite("player"));

		List<string> sprites = new List<string>();
		bool red = false, flashedBack = false;
		float whiteAlpha = 0;
		for (int i = 0; i < 600 && Application.loadedLevelName == "intro"; i++) {
			Engine.Frame();
			// Checked again after the frame because play may load inside it, and then the old
			// monster and white no longer belong to the scene.
			if (Application.loadedLevelName != "intro") break;
			sprites.Add(monster.GetComponent<UISprite>().spriteName);
			red |= monster.GetComponent<UIWidget>().color.Equals(Color.red);
			flashedBack |= red && monster.GetComponent<UIWidget>().color.Equals(Color.white);
			if (monster.activeSelf) Assert.Equal(0, white.GetComponent<UIWidget>().alpha);
			whiteAlpha = white.GetComponent<UIWidget>().alpha;
		}
		Assert.True(red && flashedBack);
		Assert.Equal(new[] { "explosion1", "explosion2", "explosion3", "explosion4", "explosion5" }, sprites.Where(s => s.StartsWith("explosion")).Distinct());
		Assert.False(monster.activeSelf);
		// This is the last alpha before play loaded, so the white fade had nearly finished by
		// then.
		Assert.InRange(whiteAlpha, 0.95f, 1f);
		Assert.Equal(new[] { "sound: hit", "sound: explosion", "AdMob: banner hidden" },
			output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("sound: hit") || l.StartsWith("sound: explosion") || l.StartsWith("AdMob")));
		Assert.Equal("play", Application.loadedLevelName);
	}

	[Fact]
	public void ReadyMakesThePlayerAliveAndHidesItself () {
		Program.Run("load play");
		Assert.False(Alive());
		Program.Run("tap GUI_Ready");
		Assert.True(Alive());
		Assert.Null(GameObject.Find("GUI_Ready"));
	}

	[Fact]
	public void WavesSpawnTheirCountAtTheirRateAndABreakLevelWaitsTwoSeconds () {
		Program.Run("load play");
		Program.Run("wait 3.5");
		Assert.Equal(1, Level());
		Assert.Empty(NewMonsters());
		Program.Run("tap GUI_Ready");
		List<(int level, string tag, float time)> spawns = new List<(int, string, float)>();
		float start = Time.time, breakStart = 0;
		while (Level() < 5 && Time.time < start + 60) {
			// TapTile runs its own frame, so each pass advances exactly one frame, with a black
			// tap on every 15th.
			if (Engine.frame % 15 == 0) TapTile(true); else Engine.Frame();
			foreach (GameObject go in NewMonsters()) {
				Assert.Equal("Camera", go.transform.parent.gameObject.name);
				Assert.Equal(new Vector3(380, 274, 0), go.transform.localPosition);
				spawns.Add((Level(), go.tag, Time.time));
			}
			if (Level() == 4 && breakStart == 0) breakStart = Time.time;
		}
		Assert.True(Alive());
		// Expected gaps between slimes by level, in seconds; 0.02 allows about one 1/60 s frame
		// either way.
		float[] rates = { 0, 1.2f, 1.1f };
		for (int level = 1; level <= 2; level++) {
			float[] times = spawns.Where(s => s.level == level && s.tag == "slime").Select(s => s.time).ToArray();
			Assert.Equal(5, times.Length);
			for (int i = 1; i < 5; i++) Assert.InRange(times[i] - times[i - 1], rates[level] - 0.02f, rates[level] + 0.02f);
		}
		Assert.Equal(new[] { "king_slime" }, spawns.Where(s => s.level == 3).Select(s => s.tag));
		Assert.DoesNotContain(spawns, s => s.level == 4);
		// Level 4 began at breakStart and the loop stops as level 5 begins, so the break lasted
		// two seconds within about a frame.
		Assert.InRange(Time.time - breakStart, 1.98f, 2.02f);
	}

	[Fact]
	public void BlackTileFadesMovesEveryRowDownAndShoots () {
		Program.Run("load play");
		GameObject[] rows = Enumerable.Range(1, 7).Select(Row).ToArray();
		GameObject tile = Tile(rows[1], true);
		Program.Run("tap " + tile.name);
		// Each starting row moves one tag down: the row that was stack2 is now stack1.
		for (int i = 0; i < 7; i++) Assert.Equal("stack" + i, rows[i].tag);
		Assert.DoesNotContain(Row(7), rows);
		Assert.Equal(790, Row(7).transform.localPosition.y);
		Assert.Equal("player_sprite_fire", Sprite("player"));
		Assert.Contains(Engine.objects, go => go.name == "bullet" && go.transform.parent.gameObject.name == "ShotPoint");
		Assert.Contains("sound: shot", output.ToString());

		Program.Run("wait 1");
		Assert.Equal(0.3f, tile.GetComponent<UIWidget>().alpha, 3);
		Assert.DoesNotContain(rows[0], Engine.objects);
		// rows[1] started at -310 as stack2 and must now sit between -530 and -527, one row height
		// of 220 lower.
		for (int i = 1; i < 7; i++) Assert.InRange(rows[i].transform.localPosition.y, -750 + 220 * i, -750 + 220 * i + 3);

		// Two taps in a row: the bottom row of the first leaves before the second makes its stack0.
		TapTile(true);
		TapTile(true);
		// After two quick taps only one object may carry the stack0 tag.
		Assert.Single(Engine.objects, go => go.tag == "stack0");
		Assert.DoesNotContain(rows[1], Engine.objects);
	}

	[Fact]
	public void TapsOnRowsOtherThanTheActiveOneDoNothing () {
		Program.Run("load play");
		Engine.Frame();
		GameObject active = Row(2);
		// Engine.Tap refuses these tiles, so outside stack2 a tile's BoxCollider is disabled or
		// the tile is inactive.
		Assert.False(Engine.Tap(Tile(Row(1), true)));
		Assert.False(Engine.Tap(Tile(Row(3), true)));
		Assert.Same(active, Row(2));
	}

	[Fact]
	public void WhiteTileFlashesRedShowsOopsAndBlocksTapsForAWhile () {
		Program.Run("load play");
		GameObject tile = Tile(Row(2), false), oops = GameObject.Find("OOPS");
		Program.Run("tap " + tile.name);
		Assert.False(Taps());
		Program.Run("wait 0.1");
		// A green near 0 shows the red tint.
		Assert.InRange(tile.GetComponent<UIWidget>().color.g, 0, 0.01f);
		Assert.Equal(1, oops.transform.localScale.x, 3);
		Assert.Equal(1, oops.GetComponent<UIWidget>().alpha, 3);
		TapTile(true);
		// Program.Run prints this when Engine.Tap refuses, so taps are blocked at this point.
		Assert.Contains("nothing to tap", output.ToString());
		// About 38 frames (0.63 s) after the white tap, taps are still blocked; after 44 frames
		// (0.73 s) they are back.
		Program.Run("wait 0.5");
		Assert.False(Taps());
		Program.Run("wait 0.1");
		Assert.True(Taps());
		Assert.Equal(Color.white, tile.GetComponent<UIWidget>().color);
		Assert.Equal(0, oops.GetComponent<UIWidget>().alpha);
		Assert.Equal(0.9f, oops.transform.localScale.x, 3);
	}

	[Fact]
	public void MonsterWalksFasterTakesHitsScoresAndExplodes () {
		StartPlaying();
		FramesUntil(() => NewMonsters().Count > 0);
		GameObject slime = seen.Single();
		List<float> xs = new List<float>();
		List<string> walk = SpritesUntil(slime, () => { xs.Add(slime.transform.localPosition.x); return xs.Count > 100; });
		// Sorted by the number after slime_, which starts at index 6.
		Assert.Equal(Enumerable.Range(1, 18).Select(i => "slime_" + i), walk.Distinct().OrderBy(s => int.Parse(s.Substring(6))));
		// x falls as the slime walks left, and the step from frame 80 to 81 must exceed the one
		// from 30 to 31 by at least 0.01.
		Assert.InRange(xs[30] - xs[31], 0.01f, xs[80] - xs[81] - 0.01f);

		TapTile(true);
		FramesUntil(() => output.ToString().Contains("sound: hit"));
		Assert.Equal("1", GameObject.Find("score").GetComponent<UILabel>().text);
		Assert.Equal(Color.red, slime.GetComponent<UIWidget>().color);
		List<string> explosion = SpritesUntil(slime, () => !Engine.objects.Contains(slime));
		Assert.Equal(new[] { "explosion1", "explosion2", "explosion3", "explosion4", "explosion5" }, explosion.Where(s => s.StartsWith("explosion")));
		Assert.Contains("sound: explosion", output.ToString());

		// Calls MakeBigMonster directly on the components of GM.
		GameObject.Find("GM").SendMessage("MakeBigMonster");
		GameObject king = NewMonsters().Single(go => go.tag == "king_slime");
		for (int shot = 1; shot <= 5; shot++) {
			Assert.True(king.collider2D.enabled);
			TapTile(true);
			// Each shot must take exactly one hit point before the next tap.
			FramesUntil(() => king.GetComponent<Monsters>().hp == 5 - shot);
		}
		Assert.False(king.collider2D.enabled);
		explosion = SpritesUntil(king, () => !Engine.objects.Contains(king));
		Assert.Equal(new[] { "big_explosion1", "big_explosion2", "big_explosion3", "big_explosion4", "big_explosion5" }, explosion.Where(s => s.StartsWith("big_explosion")));
	}

	[Fact]
	public void MonsterReachingThePlayerKillsItAndNothingSpawnsAfter () {
		StartPlaying();
		FramesUntil(() => !Alive());
		// Contact needs |dx| below half the two sizes summed: a slime's 100 with the player's 100
		// gives x below -200, and a king slime's 200 gives x below -150, the bound used here.
		Assert.Contains(Engine.objects, go => go.GetComponent<Monsters>() != null && go.transform.localPosition.x < -150);
		NewMonsters();
		int level = Level();
		// 300 frames, five seconds, with no new monster and no level change.
		for (int i = 0; i < 300; i++) {
			Engine.Frame();
			Assert.Empty(NewMonsters());
		}
		Assert.Equal(level, Level());
	}

	[Fact]
	public void PortalCyclesItsFiveSprites () {
		Program.Run("load play");
		GameObject portal = GameObject.Find("portal");
		int frames = 0;
		// 36 frames cover one full turn of the five sprites and the return to portal_1.
		Assert.Equal(new[] { "portal_1", "portal_2", "portal_3", "portal_4", "portal_5", "portal_1" }, SpritesUntil(portal, () => frames++ > 36).Take(6));
	}

	[Fact]
	public void DebugTileLogsBlackAndTheStartSaysWhatItCannotDo () {
		Program.Run("load tiles");
		Program.Run("tap tile");
		Program.Run("tap nothing");
		Program.Run("jump");
		// Nothing else may be written: Black!! follows the tap on the tile, and the other two
		// lines come from Program.Run.
		Assert.Equal(new[] { "Black!!", "nothing to tap at nothing", "unknown command: jump" }, output.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
	}
}
