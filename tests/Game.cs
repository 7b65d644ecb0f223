using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a scene of the example with the game's static state reset, and plays frames as the example does.
static class Game {
	public static void Load(Action scene) {
		PlayerLoop.Load("none", () => { });
		Input.Hold(new string[0]);
		PlayerLoop.Frame();
		multimenu2.SingleBus = multimenu.SingleBus = false;
		multimenu.GameType = multiselector.globalChange = 0;
		Array.Fill(ContentLocking.BussesUnlocked, true);
		Array.Fill(HatSettings.hats, true);
		HatSettings.MultiHats = new int[6];
		dmRound.scores = new int[4];
		Time.timeScale = 1;
		PlayerLoop.Load(scene.Method.Name, scene);
	}

	public static void Play(string held = "", int frames = 1) {
		for (int i = 0; i < frames; i++) {
			Input.Hold(held.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			PlayerLoop.Frame();
		}
	}

	public static multimenu2 Lobby => GameObject.Find("lobby").GetComponent<multimenu2>();
	public static multisubmenu[] Slots => Lobby.submenus;

	// Where each shown object of that name is.
	public static string[] Places(string name) =>
		PlayerLoop.Objects.Where(g => g.activeInHierarchy && g.name == name).Select(g => g.transform.localPosition.ToString()).ToArray();
}
