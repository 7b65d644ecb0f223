/*
 * Tests of both lobbies played through Game. Each test holds keys and pad buttons for some frames,
 * then asserts slot texts, selectors, and the static settings in controllerSystem, busSpawnPoint
 * and HatSettings, along with the level requested. A press counts only on the first frame it is
 * held, so an empty Game.Play() between two presses of the same key makes the second one a new
 * press. Model and Hat read the bus copy as spinSpot's first child, and its hat as that copy's
 * first child.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests {
	static string Model(multiselector s) => s.spinSpot.transform.GetChild(0).gameObject.name;
	static string Hat(multiselector s) => s.spinSpot.transform.GetChild(0).GetChild(0).gameObject.name;

	[Fact]
	public void PlayersJoinOnceAfterTheWaitInTheLowestFreeSlot() {
		Game.Load(Scenes.Lobby);
		// These are set after the load so the test can see the lobby reset them during its opening
		// wait. Even with UpArrow held, no slot may open within 15 frames.
		dmRound.scores[0] = 2;
		Physics.gravity = Vector3.zero;
		Game.Play("UpArrow", 15);
		Assert.False(Game.Slots[0].enabled);
		Assert.False(BusSelection.main);
		Assert.Equal(new int[4], dmRound.scores);
		Assert.Equal(-17.47f, Physics.gravity.y);
		// UpArrow, held since the first frame, is still expected to join.
		Game.Play("UpArrow W pad1.A", 3);
		Assert.Equal(new[] { "Arrow Keys", "WASD", "Controller 1", "Press       or   !" }, Game.Slots.Select(s => s.tm.text));
		Assert.True(Game.Slots[2].selector.gameObject.activeSelf);
		// S frees the WASD slot, so pad 4 takes slot 1, the lowest free one, with config 5. Then
		// pads 2 and 3 press together for the last slot, and pad 2 gets it.
		Game.Play("S");
		Game.Play("pad4.A");
		Assert.Equal("Controller 4", Game.Slots[1].tm.text);
		Assert.Equal(5, controllerSystem.Player2Config);
		Game.Play("pad2.A pad3.A");
		Assert.Equal("Controller 2", Game.Slots[3].tm.text);
	}

	[Fact]
	public void LeftAndRightStepOncePerPushThroughTheUnlockedBuses() {
		Game.Load(Scenes.Lobby);
		Game.Play("UpArrow", 17);
		var selector = Game.Slots[0].selector;
		// The hat is set before moving, so the new copy wears Hats/7.
		HatSettings.MultiHats[0] = 7;
		Game.Play("RightArrow", 3);
		Assert.Equal("Sir Bus", selector.busname.text);
		Assert.Equal("Sir Bus(Clone)", Model(selector));
		Assert.Equal("Hats/7(Clone)", Hat(selector));
		// The last two bus ids are locked. The expected names after the two left steps and the one
		// right step come from stepping over the locked ids.
		ContentLocking.BussesUnlocked[10] = ContentLocking.BussesUnlocked[11] = false;
		Game.Play();
		Game.Play("LeftArrow");
		Game.Play();
		Game.Play("LeftArrow");
		Assert.Equal("Shark Bus", selector.busname.text);
		Game.Play();
		Game.Play("RightArrow");
		Assert.Equal("Mr. Bus", selector.busname.text);
	}

	[Fact]
	public void SingleBusSelectorsFollowOneBusAndEveryPlayerGetsIt() {
		Game.Load(Scenes.Lobby);
		// Set after the load, since Game.Load clears SingleBus.
		multimenu2.SingleBus = true;
		ContentLocking.BussesUnlocked[0] = false;
		Game.Play("UpArrow W", 17);
		Game.Play("A");
		Game.Play();
		Assert.Equal(new[] { "Question", "Question" }, Game.Slots.Take(2).Select(s => s.selector.busname.text));
		Game.Play("RightArrow");
		Game.Play();
		Assert.Equal(new[] { "Sir Bus", "Sir Bus" }, Game.Slots.Take(2).Select(s => s.selector.busname.text));
		Game.Play("LeftArrow");
		Game.Play();
		Game.Play("UpArrow");
		Game.Play();
		Game.Play("UpArrow W");
		Game.Play();
		Game.Play("W");
		Assert.Equal("MapSelect", Application.levelToLoad);
		int bus = busSpawnPoint.Player1BusSelection;
		Assert.InRange(bus, 1, 10);
		// All four match because MakePlayersSame copies whichever selection was set last.
		Assert.Equal(new[] { bus, bus, bus, bus }, new[] { busSpawnPoint.Player1BusSelection, busSpawnPoint.Player2BusSelection, busSpawnPoint.Player3BusSelection, busSpawnPoint.Player4BusSelection });
	}

	[Fact]
	public void PickingQuestionGivesARealBusAndNoHatsConfirmsAtOnce() {
		Game.Load(Scenes.Lobby);
		// Only ids 4 and 11 stay unlocked. Picking with the arrow player must still end on id 4,
		// "Barrel Bus".
		Array.Fill(ContentLocking.BussesUnlocked, false);
		ContentLocking.BussesUnlocked[4] = ContentLocking.BussesUnlocked[11] = true;
		Game.Play("UpArrow W", 17);
		Game.Play("LeftArrow A");
		Game.Play();
		Game.Play("UpArrow");
		var selector = Game.Slots[0].selector;
		Assert.Equal("PICK-A-HAT", selector.tm.text);
		Assert.Equal(4, selector.currentBus);
		Assert.Equal("Barrel Bus", selector.busname.text);
		Assert.False(Game.Slots[0].confirmed);
		// With every hat locked, the WASD player's first confirm is expected to skip picking a hat
		// and select at once.
		Array.Fill(HatSettings.hats, false);
		Game.Play("W");
		Assert.Equal("SELECTED", Game.Slots[1].selector.tm.text);
		Assert.True(Game.Slots[1].confirmed);
		Assert.Equal(4, Game.Slots[1].bSelected);
	}

	[Fact]
	public void HatsWrapAndAreKeptPerControlType() {
		Game.Load(Scenes.Lobby);
		Game.Play("UpArrow", 17);
		Game.Play();
		Game.Play("UpArrow");
		Game.Play("LeftArrow");
		var selector = Game.Slots[0].selector;
		// There are 50 hats, so stepping left from hat 0 wraps to 49, and right from 49 wraps back
		// to 0. Slot 0 uses control type 0, so the hat is stored in MultiHats[0].
		Assert.Equal(49, HatSettings.MultiHats[0]);
		Assert.Equal("Hats/49(Clone)", Hat(selector));
		Game.Play();
		Game.Play("RightArrow");
		Assert.Equal(0, HatSettings.MultiHats[0]);
		Assert.Equal("Hats/0(Clone)", Hat(selector));
	}

	[Fact]
	public void EveryJoinedPlayerConfirmingStartsWithPlayersRenumbered() {
		Game.Load(Scenes.Lobby);
		Game.Play("UpArrow W pad1.A", 17);
		Game.Play("S RightArrow");
		Game.Play();
		Game.Play("UpArrow");
		Game.Play();
		Game.Play("UpArrow");
		Assert.Equal("SELECTED", Game.Slots[0].selector.tm.text);
		// The confetti registered by Scenes.Assets is expected under the confirmed selector.
		Assert.NotNull(Game.Slots[0].selector.GetComponentInChildren<ParticleSystem>());
		Assert.Null(Application.levelToLoad);
		Game.Play("pad1.A");
		Game.Play();
		Game.Play("pad1.A");
		Assert.Equal("MapSelect", Application.levelToLoad);
		// Slots 0 and 2 remain, and they become players 1 and 2. Player 2 therefore has pad One's
		// config 2, and player 1 has bus 1 after one step right.
		Assert.Equal(2, controllerSystem.NumPlayers);
		Assert.Equal((0, 2), (controllerSystem.Player1Config, controllerSystem.Player2Config));
		Assert.Equal((1, 0), (busSpawnPoint.Player1BusSelection, busSpawnPoint.Player2BusSelection));
	}

	[Fact]
	public void BackUndoesTheConfirmThenLeavesTheSlot() {
		Game.Load(Scenes.Lobby);
		Game.Play("UpArrow", 17);
		Game.Play();
		Game.Play("UpArrow");
		Game.Play();
		Game.Play("UpArrow");
		var slot = Game.Slots[0];
		// DownArrow held for two frames counts as one press, which only undoes the confirm. The
		// next fresh press leaves the slot.
		Game.Play("DownArrow", 2);
		Assert.Equal("Select Your Bus", slot.selector.tm.text);
		Assert.False(slot.confirmed);
		Assert.Null(slot.selector.GetComponentInChildren<ParticleSystem>());
		Assert.True(slot.enabled);
		Game.Play();
		Game.Play("DownArrow");
		Assert.Equal("Press       or   !", slot.tm.text);
		Assert.False(slot.selector.gameObject.activeSelf);
		Game.Play("UpArrow");
		Assert.Equal("Arrow Keys", slot.tm.text);
	}

	[Fact]
	public void BIsHeldOnlyOnPadsThatHaveNotJoined() {
		Game.Load(Scenes.Lobby);
		Game.Play("pad2.A", 17);
		// isBHeld reads Input at the moment of the call, so Input.Hold is enough without playing a
		// frame.
		Input.Hold(new[] { "pad2.B" });
		Assert.False(Game.Lobby.isBHeld());
		Input.Hold(new[] { "pad2.B", "pad4.B" });
		Assert.True(Game.Lobby.isBHeld());
	}

	[Fact]
	public void TheOlderLobbyGoesOnOnceOnePlayerHasConfirmedASingleBus() {
		// Console output is captured to catch the "music:" line that AudioSource.Play prints.
		var output = new StringWriter();
		Console.SetOut(output);
		Game.Load(Scenes.OldLobby);
		// These are set after the load because Game.Load resets them. This test plays no opening
		// wait before the first press.
		multimenu.GameType = 1;
		multimenu.SingleBus = true;
		Game.Play("UpArrow");
		Game.Play("W pad1.A pad2.A pad3.A");
		Game.Play("RightArrow");
		Game.Play("UpArrow");
		Game.Play();
		Game.Play("UpArrow");
		Game.Play();
		Assert.Contains("music: Sounds/some jive shit", output.ToString());
		Assert.Equal(new[] { 0, 1 }, new[] { controllerSystem.Player1Config, controllerSystem.Player2Config });
		Assert.Equal(1, busSpawnPoint.Player2BusSelection);
		Assert.NotNull(GameObject.Find("mapmenu1"));
		Assert.Null(GameObject.Find("multiplaymode"));
		Assert.Equal("MultiTrixLvl", Application.levelToLoad);
	}
}
