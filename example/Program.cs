// Plays the engine's part: builds the scenes (the editor's data, here in code), runs the frames
// and takes the player's keys, clicks and contacts as typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	/// <summary>
	/// The first argument names the starting scene, "_title" if none is given; commands are read
	/// until input ends or Application.Quit sets Engine.quit.
	/// </summary>
	public static void Main (string[] args) {
		Start(args.Length > 0 ? args[0] : "_title");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Run(line);
		}
	}

	/// <summary>
	/// Clearing the objects lets a second start, as the tests make, begin from an empty world;
	/// timeScale is reset because a pause or a finished level can leave it at 0.
	/// </summary>
	public static void Start (string scene) {
		Engine.objects.Clear();
		Time.timeScale = 1f;
		Scenes();
		Run("load " + scene);
	}

	// One command, a frame for it and a frame that draws what it did; then the scene and the screen.
	public static void Run (string line) {
		string[] word = line.Trim().Split(' ');
		// The text after the first word, with inner spaces kept, so "click Easy Levels" gives
		// "Easy Levels".
		string rest = line.Trim().Substring(word[0].Length).Trim();
		switch (word[0]) {
		case "load": Application.LoadLevel(rest); break;
		case "key": Engine.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
		case "click":
			// A trailing "#N" picks the Nth button with that text: "retry#2" clicks the second
			// "retry"; hash > 0 keeps a text that starts with '#' whole, and 1 means the first
			// match.
			int hash = rest.LastIndexOf('#');
			Engine.clickIndex = hash > 0 ? int.Parse(rest.Substring(hash + 1)) : 1;
			Engine.click = hash > 0 ? rest.Substring(0, hash) : rest;
			break;
		case "enter":
			if (!Engine.Touch(Find(word[1]), Find(word[2]))) Console.WriteLine("no contact");
			break;
		case "move":
			GameObject go = Find(word[1]);
			Vector3 from = go.transform.position;
			Vector3 to = new Vector3(Number(word[2]), Number(word[3]), Number(word[4]));
			go.transform.position = to;
			// The velocity is the move spread over one frame: from (0, 1, 0) to (3, -40, 2) gives
			// (96, -1312, 64).
			if (go.rigidbody != null) go.rigidbody.velocity = new Vector3((to.x - from.x) / Engine.Step, (to.y - from.y) / Engine.Step, (to.z - from.z) / Engine.Step);
			break;
		case "wait":
			// Each pass is one frame of Engine.Step seconds, so "wait 10" runs 320 frames before
			// the two below.
			for (float t = 0; t < Number(word[1]); t += Engine.Step) Engine.Frame();
			break;
		case "show":
			GameObject shown = Find(word[1]);
			Console.WriteLine(shown.name + ": active " + shown.active + ", position " + shown.transform.position + (shown.rigidbody != null ? ", velocity " + shown.rigidbody.velocity : ""));
			// Returns before the frames, so showing an object neither advances time nor redraws
			// the screen.
			return;
		default: Console.WriteLine("commands: load SCENE, key NAME, click TEXT[#N], enter A B, move NAME x y z, wait SECONDS, show NAME"); return;
		}
		// The first frame acts on the input and then clears it, so a key or click counts once and
		// a pending load is built at its end; the second frame draws the result.
		Engine.Frame();
		Engine.Frame();
		Console.WriteLine("== " + Application.loadedLevelName);
		foreach (string drawn in Engine.screen) Console.WriteLine(drawn);
	}

	/// <summary>
	/// Only objects still in Engine.objects are found; a destroyed or mistyped name throws.
	/// </summary>
	public static GameObject Find (string name) {
		GameObject found = Engine.objects.Find(go => go.name == name);
		if (found == null) throw new ArgumentException("no object " + name);
		return found;
	}

	/// <summary>
	/// Invariant culture, so "-40" and "0.5" parse the same whatever the machine's locale.
	/// </summary>
	static float Number (string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Registers a builder for each scene name; "_submit" builds nothing, so loading it only
	/// empties the scene.
	/// </summary>
	static void Scenes () {
		Engine.scenes["_title"] = () => new GameObject("Title").AddComponent<Keypress>();
		Engine.scenes["_mainnew"] = MainMenu;
		Engine.scenes["_win"] = () => new GameObject("Win").AddComponent<WinGUI>();
		Engine.scenes["_highscore"] = () => new GameObject("Highscore").AddComponent<HighscoreBack>();
		Engine.scenes["_credits"] = () => {
			GameObject credits = new GameObject("Credits");
			credits.AddComponent<CreditsGUI>();
			credits.AddComponent<HighscoreBack>();
		};
		Engine.scenes["_submit"] = () => { };
		Engine.scenes["backgroundtest"] = () => new GameObject("Panel").AddComponent<BackgroundTest>();
		// The number is the junk count of each level; only easy1 gets a challenge level,
		// "challenge1".
		LevelScene("easy1", 4, "challenge1");
		LevelScene("easy2", 2, null);
		LevelScene("hard1", 3, null);
		LevelScene("insane1", 5, null);
		LevelScene("challenge1", 3, null);
	}

	/// <summary>
	/// ChallengeEvent is a child of the menu object, so the scene unload, which destroys only root
	/// objects, removes it along with its parent; game.levels starts empty and the tests see it
	/// become the chosen set.
	/// </summary>
	static void MainMenu () {
		GameObject menu = new GameObject("Game");
		GameObject challengeEvent = new GameObject("ChallengeEvent");
		challengeEvent.transform.parent = menu.transform;
		Game game = menu.AddComponent<Game>();
		menu.AddComponent<MainGUI>().titleImage = new Texture2D { name = "[title image]" };
		game.levels = new Level[0];
		game.easyLevels = Levels("easy1", "easy2");
		game.hardLevels = Levels("hard1");
		game.insaneLevels = Levels("insane1");
		game.winSceneName = "_win";
		game.highscoreSceneName = "_highscore";
		game.creditsSceneName = "_credits";
		game.mainMenuLevelName = "_mainnew";
		game.OnChallengeEvent = challengeEvent;
	}

	static Level[] Levels (params string[] names) {
		return Array.ConvertAll(names, name => new Level { levelName = name });
	}

	/// <summary>
	/// Each level scene has a tagged player with a Rigidbody at (0, 1, 0), junk tagged "unrat" for
	/// GameScript.Start to count, a Finish with a child flag, and a fall zone that sends the player
	/// back.
	/// </summary>
	static void LevelScene (string name, int junk, string challenge) {
		Engine.scenes[name] = () => {
			GameObject player = new GameObject("Player");
			player.tag = "Player";
			player.transform.position = new Vector3(0, 1, 0);
			player.AddComponent<Rigidbody>();
			GameScript gameScript = player.AddComponent<GameScript>();
			// Without a challenge, GameScript keeps its own default Level.
			if (challenge != null) gameScript.challengeLevel = new Level { levelName = challenge };
			for (int i = 1; i <= junk; i++) new GameObject("Junk" + i).tag = "unrat";
			GameObject finish = new GameObject("Finish");
			finish.tag = "finish";
			new GameObject("FinishFlag").transform.parent = finish.transform;
			GameObject level = new GameObject("Level");
			level.AddComponent<LevelScript>();
			level.AddComponent<StatsGUI>();
			new GameObject("FallZone").AddComponent<BackToStart>().backToStartObject = player;
		};
	}
}
