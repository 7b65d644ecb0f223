/*
 * Builds each scene's objects in code. Both lobbies register the bus models and confetti in
 * Resources through Assets, wire a menu script to a "multiplaymode" object and to the four slots
 * from Slots, and add the sounds and background through Shared. Arena builds the round with its
 * canvas pieces, plus pause, gravity and the lose box, and one bus with its camera for each of
 * controllerSystem.NumPlayers. PlayerLoop.Load runs these builders with its loading flag set, so
 * Awake and OnEnable only run once the whole tree exists. Fall hands a bus's collider straight to
 * the lose box's OnTriggerEnter.
 */
using UnityEngine;

// The game's scenes, built in code with the objects that the scripts look up.
public static class Scenes {
	public static void Lobby() {
		Assets();
		// LobbyTests expects BusSelection.main to read as false after the lobby's opening wait.
		Make("single-player BusSelection").AddComponent<BusSelection>();
		var menu = Make("lobby").AddComponent<multimenu2>();
		menu.multiplaymode = Make("multiplaymode");
		menu.submenus = Slots();
		Shared();
	}

	public static void OldLobby() {
		Assets();
		var menu = Make("lobby").AddComponent<multimenu>();
		menu.multiplaymode = Make("multiplaymode");
		menu.mapmenu1 = Make("mapmenu1", null, false);
		menu.mapmenu2 = Make("mapmenu2", null, false);
		menu.submenus = Slots();
		Shared();
	}

	public static void Arena() {
		var canvas = Make("canvas");
		var round = Make("round").AddComponent<dmRound>();
		round.token = Make("token", canvas, false);
		round.abutt = Make("A button icon", canvas, false);
		round.ebutt = Make("E key icon", canvas, false);
		round.ctrlbutt = Make("Ctrl key icon", canvas, false);
		round.goToResults = Make("results", canvas, false);
		round.winnerz = Make("winner", canvas).AddComponent<winui>();
		// winui.OnEnable starts the three-second wait that ends in a reload, so this script must
		// start disabled or that wait would begin when the scene loads.
		round.winnerz.enabled = false;
		Text("win text", round.winnerz.gameObject, "");
		round.loserz = Make("loser", canvas).AddComponent<loseui>();
		var pause = Make("pause").AddComponent<multiPause>();
		pause.pausetext = Text("pausetext", canvas, "").gameObject;
		pause.pausetext.SetActive(false);
		Make("gravity").AddComponent<gravController>();
		Make("losebox").AddComponent<multiLoseBox>();
		// Players are one-based, so the names bus1, bus2 and so on match Fall's "bus" + n and each
		// dmLoser.player.
		for (int p = 1; p <= controllerSystem.NumPlayers; p++) {
			var bus = Make("bus" + p);
			// A Rigidbody on the bus itself means Collider.attachedRigidbody finds it on the first
			// step of its walk up the parents.
			bus.AddComponent<Rigidbody>();
			var drive = bus.AddComponent<mdrive1>();
			drive.mCam = Make("camera" + p);
			drive.mCam.AddComponent<cam>();
			bus.AddComponent<dmLoser>().player = p;
			bus.AddComponent<Collider>();
		}
	}

	// Player n's bus drops into the lose box: the trigger report of the physics.
	public static void Fall(string n) {
		// Find matches only active objects, so a bus that is inactive or destroyed prints "no bus"
		// instead; the trigger runs at once, not inside a frame.
		var bus = GameObject.Find("bus" + n);
		if (bus) GameObject.Find("losebox").SendMessage("OnTriggerEnter", bus.GetComponent<Collider>());
		else System.Console.WriteLine("no bus " + n);
	}

	// The bus models and the confetti that the selectors load; anything else is a blank placeholder.
	static void Assets() {
		// Twelve models: busNames[i] is stored as "Multiselect/i" with a Hatter, so a copy can
		// wear a hat. Confetti paths are one-based, p1 to p12. Resources.Add takes both out of the
		// scene roots.
		for (int i = 0; i < 12; i++) {
			var bus = new GameObject(multiselector.busNames[i]);
			bus.AddComponent<Hatter>();
			Resources.Add("Multiselect/" + i, bus);
			var confetti = new GameObject("confetti");
			confetti.AddComponent<ParticleSystem>();
			Resources.Add("Sprites/Confetti/p" + (i + 1), confetti);
		}
	}

	// Four lobby slots, each waiting for a player with its join prompt and a hidden selector.
	static multisubmenu[] Slots() {
		var slots = new multisubmenu[4];
		for (int i = 0; i < 4; i++) {
			var slot = Make("slot" + (i + 1));
			// With i from 0 to 3, the slots sit at x = -24, -8, 8 and 24.
			slot.transform.localPosition = new Vector3(-24 + 16 * i, 0, 0);
			var sub = slots[i] = slot.AddComponent<multisubmenu>();
			sub.enabled = false;
			sub.tm = Text("prompt", slot, "Press       or   !");
			Make("button icon", sub.tm.gameObject);
			// The selector stays inactive until a player joins the slot, and it is hidden again
			// when that player leaves.
			var selector = sub.selector = Make("selector", slot, false).AddComponent<multiselector>();
			selector.busname = Text("busname", selector.gameObject, multiselector.busNames[0]);
			selector.tm = Text("status", selector.gameObject, "");
			selector.spinSpot = Make("spinSpot", selector.gameObject);
			selector.spinSpot.AddComponent<IntroBusRot>();
			selector.arrows = Make("arrows", selector.gameObject);
		}
		return slots;
	}

	// The sounds and the scrolling background of both lobbies.
	static void Shared() {
		Make("sounds").AddComponent<bussounds>();
		Make("background").AddComponent<multiback>().mat = new Material { name = "background" };
	}

	/// <summary>
	/// The constructor adds every new object to the roots, and setting the parent moves it under
	/// that parent. SetActive only triggers Awake or OnEnable when no scene is loading.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static TextMesh Text(string name, GameObject parent, string text) {
		var tm = Make(name, parent).AddComponent<TextMesh>();
		tm.text = text;
		return tm;
	}
}
