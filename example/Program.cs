using UnityEngine;

// Plays the Unity player's part: builds the scene named on the command line, then plays one frame for
// each line of standard input and prints what changed on the screen.
var scene = args.Contains("oldlobby") ? "oldlobby" : "lobby";
// As the game-mode menu (not part of this code) would set them.
multimenu2.SingleBus = multimenu.SingleBus = args.Contains("single-bus");
foreach (var arg in args.Where(a => a.StartsWith("game-type=")))
	multimenu.GameType = int.Parse(arg["game-type=".Length..]);

var shown = new Dictionary<GameObject, string>();
var stdout = Console.Out;
int frame = 0;
Load(scene);
for (string line; (line = Console.ReadLine()) != null;) {
	var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
	if (words is ["show"]) {
		Show();
		continue;
	}
	int frames = 1;
	if (words.Count == 1 && int.TryParse(words[0], out var n)) {
		frames = n;
		words.Clear();
	}
	for (int i = 0; i < frames; i++) {
		var output = new StringWriter();
		Console.SetOut(output);
		Input.Hold(words.Where(w => !w.StartsWith("fall")));
		foreach (var w in words.Where(w => w.StartsWith("fall"))) Scenes.Fall(w["fall".Length..]);
		PlayerLoop.Frame();
		frame++;
		var now = Visible();
		foreach (var g in shown.Keys.Where(g => !now.ContainsKey(g))) Console.WriteLine("- " + shown[g]);
		foreach (var g in now.Keys.Where(g => shown.GetValueOrDefault(g) != now[g])) Console.WriteLine((shown.ContainsKey(g) ? "~ " : "+ ") + now[g]);
		shown = now;
		Console.SetOut(stdout);
		if (output.ToString() is { Length: > 0 } text) Console.Write($"frame {frame} ({Time.time:0.00} s)\n{text}");
		if (Application.levelToLoad is { } level) {
			Console.WriteLine("level: " + level);
			// The map menu is not part of this code: the first map is picked, and it is the arena.
			if (level is not ("MapSelect" or "Arena")) return;
			Load("Arena");
		}
	}
}

void Load(string level) {
	PlayerLoop.Load(level, level switch { "lobby" => Scenes.Lobby, "oldlobby" => Scenes.OldLobby, _ => Scenes.Arena });
	shown = Visible();
	Show();
}

// The screen: each active object with its place and its text.
Dictionary<GameObject, string> Visible() => PlayerLoop.Objects.Where(g => g.activeInHierarchy).ToDictionary(g => g,
	g => Path(g) + " " + g.transform.localPosition + (g.GetComponent<TextMesh>() is { } t ? " \"" + t.text + "\"" : ""));

string Path(GameObject g) => g.transform.parent is { } p ? Path(p.gameObject) + "/" + g.name : g.name;

void Show() {
	Console.WriteLine($"{Application.loadedLevelName} at {Time.time:0.00} s:");
	foreach (var s in shown.Values) Console.WriteLine("  " + s);
	foreach (var back in PlayerLoop.Objects.Select(g => g.GetComponent<multiback>()).Where(b => b))
		Console.WriteLine("  background offset " + back.mat.mainTextureOffset);
}
