// The start: does the Unity editor's part. It builds the scene that the editor would hold (the boot
// objects, level 1 and its prefab assets, every Inspector field set) and runs frames from the
// commands typed on standard input, printing one status line after each.
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main builds the scene once and then turns each input line into a command, one Host.Frame and one
/// status line; the other members serve that loop or the scene build.
/// </summary>
public static class Program {

	static void Main () {
		// Invariant culture makes double.Parse, Convert.ChangeType and the printed numbers use a
		// dot as the decimal point whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Level1 must be registered before LoadLevel(1) below, which builds the level from it.
		Application.levels[1] = Level1;
		new GameObject ("GooglePlay", typeof (GooglePlayServece));
		new GameObject ("Reload", typeof (dontDestroy), typeof (pressStart));
		// One frame runs with only the two boot objects; then level 1 is loaded and given a frame
		// of its own before the first status line.
		Host.Frame ();
		Application.LoadLevel (1);
		Host.Frame ();
		Status ();
		string line;
		while (!Application.hasQuit && (line = System.Console.ReadLine ()) != null) {
			try {
				Command (line.Split (new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
			} catch (System.Exception e) {
				System.Console.WriteLine (e.Message);
			}
			Host.Frame ();
			// Keys added by a command count as held for that one frame only.
			Input.held.Clear ();
			Status ();
		}
	}

	static void Command (string[] words) {
		if (words.Length == 0) return;
		if (words[0] == "play") {
			GameObject.Find ("GameMangerOpj").GetComponent<GameManger> ().playMain.onClick.Invoke ();
		} else if (words[0] == "fire") {
			Input.held.Add (KeyCode.Mouse0);
			// The mouse button is held for n + 1 frames, then the loop's own frame runs with it
			// released: fire 10 holds it for 11 frames.
			Frames (int.Parse (words[1]) + 1);
			Input.held.Clear ();
		} else if (words[0] == "wait") {
			// Seconds become frames of 0.02 s, less the loop's own frame: wait 1 runs 49 here plus
			// 1, 50 in all; wait 0.01 rounds 0.5 to 0 (half to even), giving -1, so only the
			// loop's frame runs.
			Frames ((int)System.Math.Round (double.Parse (words[1]) / 0.02) - 1);
		} else if (words[0] == "hit") {
			Host.Collide (Named (words[1]), Named (words[2]));
		} else if (words[0] == "escape") {
			// Only marks Escape as held; the loop's frame after this call sees it, then it is
			// cleared.
			Input.held.Add (KeyCode.Escape);
		} else {
			// Any other first word names a scene object, as Invoke describes.
			Invoke (words);
		}
	}

	// What a button or a scene event does: a public method of a component of the scene object, the words converted to its parameters.
	static void Invoke (string[] words) {
		GameObject target = GameObject.Find (words[0]) ?? throw new System.Exception ("unknown command or object: " + words[0]);
		foreach (Component c in target.components) {
			// Only public instance methods declared by the component's own class count; with no
			// method word the empty name matches none and the search ends in the unknown method
			// error.
			MethodInfo method = c.GetType ().GetMethod (words.Length > 1 ? words[1] : "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method == null) continue;
			ParameterInfo[] parameters = method.GetParameters ();
			// Word i + 2 is converted to parameter i; a string last parameter takes all remaining
			// words joined by spaces, so for M(int n, string s) the words X M 2 hello world give n
			// = 2 and s = "hello world". Too few words throw.
			object[] args = parameters.Select ((p, i) => System.Convert.ChangeType (i == parameters.Length - 1 && p.ParameterType == typeof (string) ? string.Join (" ", words.Skip (i + 2)) : words[i + 2], p.ParameterType)).ToArray ();
			Host.Call (c, words[1], args);
			// The first component, in order, that declares the method handles it; later ones are
			// not tried.
			return;
		}
		throw new System.Exception ("unknown method: " + string.Join (" ", words));
	}

	static void Frames (int count) {
		// A count of zero or less runs no frame.
		for (int i = 0; i < count; i++) Host.Frame ();
	}

	// The newest active object with that tag, else with that name.
	static GameObject Named (string word) {
		// Tags are tried before names: hit Player Tower finds the hero by its Player tag and the
		// newest active Tower by name, since towers carry the Env tag.
		return Host.scene.FindLast (g => g.activeInHierarchy && g.tag == word) ?? Host.scene.FindLast (g => g.activeInHierarchy && g.name == word) ?? throw new System.Exception ("unknown object: " + word);
	}

	static void Status () {
		GameManger gm = GameObject.Find ("GameMangerOpj").GetComponent<GameManger> ();
		GameObject hero = GameObject.FindGameObjectWithTag ("Player");
		// Names of the active ones among the five menu objects, in this fixed order and
		// comma-joined, empty when none is active; pauseButton sits under playMenu, so it shows
		// only while playMenu is active too.
		string menus = string.Join (",", new[] { gm.MainMenu, gm.playMenu, gm.pauseButton, gm.ContMenu, gm.gameOverMenu }.Where (m => m.activeInHierarchy).Select (m => m.name));
		player p = hero == null ? null : hero.GetComponent<player> ();
		// "gone" when no Player-tagged object or no player component is found; otherwise whether
		// it may shoot, plus the weapon's z rotation.
		string state = p == null ? "gone" : (p.ready2Shoot ? "ready" : "busy") + " angle=" + p.weapon.transform.eulerAngles.z;
		System.Console.WriteLine ("scoreValue=" + gm.scoreValue.text + " viewScore=\"" + gm.viewScore.text + "\" HighScore=\"" + gm.HighScore.text + "\" timeScale=" + Time.timeScale + " menus=" + menus + " hero=" + state);
	}

	static GameObject Make (string name, string tag, GameObject parent, float x, float y, params System.Type[] components) {
		GameObject g = new GameObject (name, components);
		g.tag = tag;
		// The parent is set before the position, so x and y are world coordinates even for
		// children.
		g.transform.SetParent (parent == null ? null : parent.transform);
		g.transform.position = new Vector3 (x, y, 0);
		return g;
	}

	// A prefab is an asset outside the scene.
	static GameObject Asset (GameObject g) {
		// Destroying takes the object out of the live scene, while the Inspector fields that
		// receive it keep the reference.
		Object.Destroy (g);
		return g;
	}

	static GameObject Body (string name) {
		GameObject body = Make (name, "Untagged", null, 0, 0, typeof (Rigidbody2D));
		// Three child limbs, each with its own Rigidbody2D.
		foreach (string limb in new[] { "head", "arm", "leg" }) Make (limb, "Untagged", body, 0, 0, typeof (Rigidbody2D));
		return Asset (body);
	}

	static GameObject Explosion (string name) {
		GameObject explosion = Make (name, "Untagged", null, 0, 0, typeof (ParticleSystem), typeof (Renderer), typeof (ParticleLayer));
		// Kept inactive as a template.
		explosion.SetActive (false);
		return Asset (explosion);
	}

	/// <summary>
	/// Builds level 1 when LoadLevel(1) runs: only MainMenu starts active, the GameManger gets
	/// every Inspector field, the hero stands at (-6, -2), and one live ground and one tower follow
	/// the prefab templates.
	/// </summary>
	static void Level1 () {
		GameObject MainMenu = Make ("MainMenu", "Untagged", null, 0, 0);
		GameObject playMenu = Make ("playMenu", "Untagged", null, 0, 0);
		GameObject ContMenu = Make ("ContMenu", "Untagged", null, 0, 0);
		GameObject gameOverMenu = Make ("gameOverMenu", "Untagged", null, 0, 0);
		playMenu.SetActive (false);
		ContMenu.SetActive (false);
		gameOverMenu.SetActive (false);
		GameManger gm = Make ("GameMangerOpj", "Untagged", null, 0, 0, typeof (GameManger)).GetComponent<GameManger> ();
		gm.MainMenu = MainMenu;
		gm.playMenu = playMenu;
		gm.ContMenu = ContMenu;
		gm.gameOverMenu = gameOverMenu;
		gm.pauseButton = Make ("pauseButton", "Untagged", playMenu, 0, 0, typeof (Button));
		gm.playMain = Make ("Play", "Untagged", MainMenu, 0, 0, typeof (Button)).GetComponent<Button> ();
		// Both the play command and pressStart's later level entries press this button.
		gm.playMain.onClick.AddListener (() => { MainMenu.SetActive (false); playMenu.SetActive (true); });
		gm.scoreValue = Make ("scoreValue", "Untagged", playMenu, 0, 0, typeof (Text)).GetComponent<Text> ();
		gm.viewScore = Make ("viewScore", "Untagged", gameOverMenu, 0, 0, typeof (Text)).GetComponent<Text> ();
		gm.HighScore = Make ("HighScore", "Untagged", gameOverMenu, 0, 0, typeof (Text)).GetComponent<Text> ();
		gm.audioManager = Make ("AudioManager", "Untagged", null, 0, 0);
		gm.voidExplosionPfb = Explosion ("voidExplosion");
		Make ("UnityAdsExample", "UnityAdsExample", null, 0, 0, typeof (UnityAdsExample));
		Make ("Offscreen", "Untagged", null, 0, 0, typeof (sc));

		player hero = Make ("Hero", "Player", null, -6, -2, typeof (player), typeof (Animator)).GetComponent<player> ();
		gm.Hero = hero.gameObject;
		hero.angleMultiplier = 2;
		hero.shootPower = 900;
		hero.speed = 1;
		hero.weapon = Make ("weapon", "Untagged", hero.gameObject, -5.5f, -1.5f);
		hero.cannonBall = Make ("cannonBall", "Untagged", hero.gameObject, -5, -1.5f);
		hero.cannonBallPfb = Asset (Make ("cannonBall", "Shoot", null, 0, 0, typeof (Rigidbody2D)));
		hero.heroPfb = Body ("heroBody");
		hero.HeroExplosionPfb = Explosion ("heroExplosion");
		hero.PlayMenu = playMenu;
		hero.gameOverMenu = gameOverMenu;

		// One set of enemy prefabs is shared by every tower built below, TowerPfb included.
		GameObject enemyBallPfb = Asset (Make ("enemyBall", "enemyShoot", null, 0, 0, typeof (Rigidbody2D)));
		GameObject enemyPfb = Body ("enemyBody");
		GameObject enemyExplosionPfb = Explosion ("enemyExplosion");
		// Every environment piece is tagged Env and moves at speed 20 with a reference to the
		// hero.
		GameObject Env (string name, float x, float y) {
			Move env = Make (name, "Env", null, x, y, typeof (Move)).GetComponent<Move> ();
			env.MoveSpeed = 20;
			env.hero = hero.gameObject;
			return env.gameObject;
		}
		GameObject Tower (float x) {
			GameObject tower = Env ("Tower", x, -3);
			// The Enemy sits at (x, 0) above its tower at (x, -3); its weapon is 0.5 and its ball
			// 1 to the left.
			enemy foe = Make ("Enemy", "Untagged", tower, x, 0, typeof (enemy)).GetComponent<enemy> ();
			foe.weapongo = Make ("weapon", "Untagged", foe.gameObject, x - 0.5f, 0, typeof (Weapon));
			foe.enemyBall = enemyBallPfb;
			foe.EnemyPfb = enemyPfb;
			foe.EnemyExplosionPfb = enemyExplosionPfb;
			Weapon weapon = foe.weapongo.GetComponent<Weapon> ();
			weapon.Ball = Make ("Ball", "Untagged", foe.weapongo, x - 1, 0);
			weapon.BallPfb = enemyBallPfb;
			weapon.shootPower = 1.5f;
			weapon.GameManger = gm;
			return tower;
		}
		// The templates are built at the origin through Env and Tower, so they carry the same
		// wiring as the live copies, then Asset removes them from the scene.
		gm.GroundPfb = Asset (Env ("Ground", 0, 0));
		gm.TowerPfb = Asset (Tower (0));
		// Live ground at y = -3.69 and the first tower at x = 5.
		Env ("Ground", 0, -3.69f);
		Tower (5);
	}
}
