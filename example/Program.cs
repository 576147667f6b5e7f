// The start: does the Unity player's part and no more. It builds the scenes intro, play and tiles and their
// prefabs as the scene files would hold them (art is blank: sprite names only), loads intro, then runs the
// commands typed on standard input (tap N, tap NAME, wait S, load NAME) with a status line after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each scene builder below creates its objects through Make, whose GameObject constructor adds
/// them to Engine.objects at once; builders that pass a result to Engine.Prefab take it back out,
/// so it serves only as a template for Instantiate.
/// </summary>
public static class Program {
	static void Main () {
		// Scenes must be registered first, because LoadLevel looks the name up in Engine.scenes
		// and an unknown name would throw there.
		Register();
		Application.LoadLevel("intro");
		// Reads until end of input, and every line, even an unknown command, is followed by
		// exactly one status line.
		for (string line; (line = Console.ReadLine()) != null; ) {
			Run(line);
			Console.WriteLine(Status());
		}
	}

	public static void Register () {
		// Invariant culture makes float.TryParse read 0.5 with a dot and makes Status print t=1.50
		// the same whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.scenes["intro"] = Intro;
		Engine.scenes["play"] = Play;
		Engine.scenes["tiles"] = Tiles;
	}

	public static void Run (string line) {
		// Empty entries are dropped, so repeated spaces between words still give two words.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		// Engine.Run rounds the seconds to whole 1/60 s frames: wait 0.13 gives 7.8, so 8 frames.
		if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out seconds))
			Engine.Run(seconds);
		else if (words.Length == 2 && words[0] == "load" && Engine.scenes.ContainsKey(words[1]))
			Application.LoadLevel(words[1]);
		else if (words.Length == 2 && words[0] == "tap") {
			// A frame passes before each tap, so objects created by the last load have had Start
			// called before the lookup below.
			Engine.Frame();
			GameObject row = GameObject.FindWithTag("stack2");
			// A one-character word names a column child 0 to 3 of the row tagged stack2, so tap 2
			// finds that row's child named 2; longer words, a missing row or a missing child fall
			// back to a scene-wide search by name, as in tap GUI_Ready.
			Transform column = words[1].Length == 1 && row != null ? row.transform.Find(words[1]) : null;
			GameObject go = column != null ? column.gameObject : GameObject.Find(words[1]);
			// Engine.Tap gives false for null, for an object without an enabled BoxCollider and
			// for an inactive one.
			if (!Engine.Tap(go))
				Console.WriteLine("nothing to tap at " + words[1]);
		}
		else
			Console.WriteLine("unknown command: " + line);
	}

	public static string Status () {
		// Fields whose object is missing from the loaded scene are left out: the intro scene has
		// no GM, so no level appears there.
		string status = string.Format("t={0:0.00} scene={1}", Time.time, Application.loadedLevelName);
		status += Field("level", "GM", go => go.GetComponent<GameManager>().iLevel);
		status += Field("score", "score", go => go.GetComponent<UILabel>().text);
		status += Field("player", "player", go => go.GetComponent<UISprite>().spriteName);
		// The cast to object lets a player without CollisionPlayer, as in the intro scene, return
		// null and drop the field instead of failing.
		status += Field("alive", "player", go => go.GetComponent<CollisionPlayer>() == null ? null : (object)go.GetComponent<CollisionPlayer>().bGameState);
		status += Field("taps", "TileManager", go => go.GetComponent<BricksLoop>().bTouchTileState);
		status += Field("oops", "OOPS", go => go.GetComponent<UIWidget>().alpha.ToString("0.00"));
		status += Field("white", "white", go => go.GetComponent<UIWidget>().alpha.ToString("0.00"));
		status += Field("portal", "portal", go => go.GetComponent<UISprite>().spriteName);
		GameObject active = GameObject.FindWithTag("stack2");
		// One character per column 0 to 3 of the stack2 row, # for the black tile: a row with its
		// black tile in column 2 reads ..#. This relies on every row having children named 0 to 3.
		if (active != null)
			status += " row=" + string.Concat(Enumerable.Range(0, 4).Select(i => active.transform.Find(i.ToString()).GetComponent<TileBlack>() == null ? '.' : '#'));
		// Active monsters are listed as sprite@x, with x rounded to a whole number.
		var monsters = Engine.objects.Where(go => go.activeInHierarchy && go.GetComponent<Monsters>() != null);
		if (monsters.Any())
			status += " monsters=" + string.Join(",", monsters.Select(go => go.GetComponent<UISprite>().spriteName + "@" + Math.Round(go.transform.localPosition.x)));
		return status;
	}

	/// <summary>
	/// The reader runs only on a found object, and a null result omits the key as well.
	/// </summary>
	static string Field (string key, string name, Func<GameObject, object> read) {
		GameObject go = GameObject.Find(name);
		object value = go == null ? null : read(go);
		return value == null ? "" : " " + key + "=" + value;
	}

	/// <summary>
	/// The position is set after parenting, so x and y are local to the parent, or to the world
	/// when parent is null.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y, params Type[] types) {
		GameObject go = new GameObject(name, types);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// Expects an ExplosionSound component on the object and gives it the hit and explosion clips.
	/// </summary>
	static GameObject Sounds (GameObject go) {
		go.GetComponent<ExplosionSound>().HitSound = Clip("hit");
		go.GetComponent<ExplosionSound>().ExplosionClip = Clip("explosion");
		return go;
	}

	static Transform Camera () {
		return Sounds(Make("Camera", null, 0, 0, typeof(ExplosionSound), typeof(AudioSource))).transform;
	}

	static GameObject Monster (string tag, Transform parent, float x, float size, int hp) {
		// Monsters sit at y 274, the player's height, with a square collider of the given size.
		GameObject monster = Sounds(Make(tag, parent, x, 274, typeof(Monsters), typeof(UISprite), typeof(ExplosionSound), typeof(AudioSource), typeof(BoxCollider2D)));
		monster.tag = tag;
		monster.GetComponent<UISprite>().spriteName = tag + "_1";
		monster.GetComponent<Monsters>().hp = hp;
		monster.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
		return monster;
	}

	static GameObject Bullet () {
		// The bullet moves right at 1000 units a second, about 16.7 per 1/60 s frame, and is taken
		// out of the scene as a template.
		GameObject bullet = Make("bullet", null, 0, 0, typeof(UISprite), typeof(Rigidbody2D), typeof(BoxCollider2D));
		bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(1000, 0);
		bullet.GetComponent<BoxCollider2D>().size = new Vector2(20, 20);
		return Engine.Prefab(bullet);
	}

	static GameObject Player (Transform camera, params Type[] types) {
		// The player sits under the camera at x -300, with ShotPoint 70 units ahead of it.
		GameObject player = Make("player", camera, -300, 274, types);
		player.GetComponent<UISprite>().spriteName = "player_sprite_normal";
		Make("ShotPoint", player.transform, 70, 0);
		return player;
	}

	static GameObject Button (string name, GameObject target, string functionName) {
		// The BoxCollider is what Engine.Tap requires; UIButtonMessage then sends functionName to
		// the target.
		GameObject button = Make(name, null, 0, 0, typeof(BoxCollider), typeof(UIButtonMessage));
		button.GetComponent<UIButtonMessage>().target = target;
		button.GetComponent<UIButtonMessage>().functionName = functionName;
		return button;
	}

	static void Intro () {
		Transform camera = Camera();
		GameObject player = Player(camera, typeof(IntroPlayer), typeof(UISprite), typeof(AudioSource));
		IntroPlayer introPlayer = player.GetComponent<IntroPlayer>();
		introPlayer.Bullet = Bullet();
		introPlayer.ShotPoint = player.transform.Find("ShotPoint");
		introPlayer.ShotSound = Clip("shot");
		GameObject white = Make("white", null, 0, 0, typeof(UISprite));
		white.GetComponent<UISprite>().alpha = 0;
		// Unlike the play scene's templates, the intro monster is a live object at x 100 with one
		// hit point.
		Monsters monster = Monster("slime", camera, 100, 100, 1).GetComponent<Monsters>();
		monster.bIntro = true;
		monster.sprIntroWhite = white;
		// Tapping the screen button sends Shot to the player's components.
		Button("screen", player, "Shot");
	}

	static void Play () {
		Transform camera = Camera();
		GameObject player = Player(camera, typeof(CollisionPlayer), typeof(UISprite), typeof(Rigidbody2D), typeof(BoxCollider2D));
		player.GetComponent<BoxCollider2D>().size = new Vector2(100, 100);
		Make("portal", camera, 380, 274, typeof(Portal), typeof(UISprite));
		GameObject gm = Make("GM", null, 0, 0, typeof(GameManager), typeof(AudioSource));
		GameManager gameManager = gm.GetComponent<GameManager>();
		// The slime and king slime templates differ in collider size, 100 against 200, and hit
		// points, 1 against 5.
		gameManager.arrMonsters = new[] { Engine.Prefab(Monster("slime", null, 0, 100, 1)) };
		gameManager.arrBigMonsters = new[] { Engine.Prefab(Monster("king_slime", null, 0, 200, 5)) };
		gameManager.Bullet = Bullet();
		gameManager.ShotPoint = player.transform.Find("ShotPoint");
		gameManager.ShotSound = Clip("shot");
		GameObject oops = Make("OOPS", null, 0, 0, typeof(UISprite));
		oops.GetComponent<UISprite>().alpha = 0;
		oops.transform.localScale = Vector3.one * 0.9f;
		BricksLoop bricksLoop = Make("TileManager", null, 0, 0, typeof(BricksLoop)).GetComponent<BricksLoop>();
		// Four row templates, with the black tile in column 0, 1, 2 and 3 in turn.
		bricksLoop.arrBricks = Enumerable.Range(0, 4).Select(black => Engine.Prefab(Row(black, null, 0))).ToArray();
		bricksLoop.sprOOPS = oops;
		bricksLoop.SpeedOfBricks = 10;
		// Seven starting rows tagged stack1 to stack7 at y = -750 + 220 i, from -530 for stack1 up
		// to 790 for stack7, the height where BricksLoop places each new row; the black column is
		// i mod 4, so stack4 has it in column 0.
		for (int i = 1; i <= 7; i++)
			Row(i % 4, bricksLoop.transform, -750 + 220 * i).tag = "stack" + i;
		Make("score", null, 0, 0, typeof(UILabel)).GetComponent<UILabel>().text = "0";
		// Ready sends GameStart to the components of GM.
		Button("GUI_Ready", gm, "GameStart");
	}

	/// <summary>
	/// Tiles sit at x -270, -90, 90 and 270 and are named 0 to 3, the names the tap command and
	/// Status look up; only the column equal to black gets TileBlack, the rest TileWhite.
	/// </summary>
	static GameObject Row (int black, Transform parent, float y) {
		GameObject row = Make("row", parent, 0, y, typeof(MoveStacks));
		for (int i = 0; i < 4; i++)
			Make(i.ToString(), row.transform, -270 + 180 * i, 0, typeof(UISprite), typeof(BoxCollider), typeof(UIButton),
				typeof(UIButtonMessage), typeof(UIButtonScale), i == black ? typeof(TileBlack) : typeof(TileWhite));
		return row;
	}

	static void Tiles () {
		// The debug scene holds a single tile with a BoxCollider, so tap tile reaches it.
		Make("tile", null, 0, 0, typeof(Tiles), typeof(UISprite), typeof(BoxCollider), typeof(UIButtonMessage));
	}
}
