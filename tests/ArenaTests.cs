/*
 * Tests of the arena scene, plus the lobby background, played frame by frame through Game. Players
 * fills controllerSystem and busSpawnPoint before Game.Load builds the arena, because Arena reads
 * NumPlayers while it builds and Game.Load does not reset these values. Each test then plays
 * frames or calls scripts directly, and asserts places, scores and static state.
 */
using UnityEngine;
using Xunit;

public class ArenaTests {
	/// <summary>
	/// The list of players may be shorter than n, which keeps settings from earlier tests. It may
	/// also be longer, which sets up a player who gets no bus.
	/// </summary>
	static void Players(int n, params (int control, int bus)[] players) {
		controllerSystem.NumPlayers = n;
		for (int p = 0; p < players.Length; p++) {
			controllerSystem.SetPlayerConfig(p + 1, players[p].control);
			busSpawnPoint.SetPlayerConfig(p + 1, players[p].bus);
		}
	}

	[Fact]
	public void TheRoundShowsTokensAndIconsForEachPlayer() {
		Players(2, (0, 0), (0, 0));
		Game.Load(Scenes.Arena);
		// This is set after the load because Game.Load zeroes dmRound.scores. The first Game.Play
		// runs each Start.
		dmRound.scores[0] = 2;
		Game.Play();
		Assert.Equal(new[] { "(-1.25, 18.5, 0)", "(1.25, 18.5, 0)" }, Game.Places("token(Clone)"));
		Players(4, (0, 3), (1, 5), (2, 9), (3, 4));
		Game.Load(Scenes.Arena);
		dmRound.scores[3] = 1;
		Game.Play();
		Assert.Equal(new[] { "(16.44, -18.5, 0)" }, Game.Places("token(Clone)"));
		Assert.Equal(new[] { "(-16.44, 16, 0)" }, Game.Places("Ctrl key icon(Clone)"));
		Assert.Equal(new[] { "(16.44, 16, 0)" }, Game.Places("E key icon(Clone)"));
		Assert.Equal(new[] { "(-16.44, -16, 0)" }, Game.Places("A button icon(Clone)"));
	}

	[Fact]
	public void TheLastPlayerInWinsTheRoundAndThreeWinsTheMatch() {
		Players(2, (0, 0), (1, 6));
		Game.Load(Scenes.Arena);
		Game.Play();
		Scenes.Fall("1");
		Scenes.Fall("1");
		Assert.Equal("PLAYER 2 WON", GameObject.Find("win text").GetComponent<TextMesh>().text);
		Assert.Equal(new[] { 0, 1, 0, 0 }, dmRound.scores);
		// 150 frames of 0.02 s add up to winui's three seconds. With no activateAfterWin set, it
		// asks to reload the current level.
		Game.Play("", 150);
		Assert.Equal("Arena", Application.levelToLoad);
		// PlayerLoop.Load is called directly rather than Game.Load, so the scores carry over into
		// the next round.
		PlayerLoop.Load("Arena", Scenes.Arena);
		Game.Play();
		Scenes.Fall("2");
		Assert.Equal(new[] { 1, 1, 0, 0 }, dmRound.scores);
		// With two points, player 2's next round win is the third. The expected winner is 2, and
		// the bus is 6, the one set for player 2.
		dmRound.scores[1] = 2;
		PlayerLoop.Load("Arena", Scenes.Arena);
		Game.Play();
		Scenes.Fall("1");
		Assert.Equal((2, 6), (results.winner, results.wintype));
		Assert.Equal(new int[4], dmRound.scores);
		Game.Play("", 150);
		Assert.NotNull(GameObject.Find("results"));
		Assert.Null(Application.levelToLoad);
	}

	[Fact]
	public void TheLoseBoxTakesOnlyPlayersBuses() {
		Players(2);
		Game.Load(Scenes.Arena);
		Game.Play();
		var crate = new GameObject("crate");
		crate.AddComponent<Rigidbody>();
		// The crate has a Rigidbody and a Collider but no dmLoser, and no player is expected to
		// lose.
		GameObject.Find("losebox").SendMessage("OnTriggerEnter", crate.AddComponent<Collider>());
		Assert.Equal(new bool[4], dmRound.PlayerLost);
		Scenes.Fall("1");
		Assert.True(dmRound.PlayerLost[0]);
		Assert.True(GameObject.Find("camera1").GetComponent<cam>().stationary);
	}

	[Fact]
	public void PauseTogglesOncePerPressForPlayersInTheGame() {
		// NumPlayers is 2, so player 3's pad Two (config 3) is out of the game. pad2.Start must
		// therefore leave the pause alone.
		Players(2, (0, 0), (2, 0), (3, 0));
		Game.Load(Scenes.Arena);
		// A press counts only on the frame it is first held: EndFrame copies the held set into
		// before. Holding for two frames therefore toggles once.
		Game.Play("PauseKeyboard", 2);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal("Paused", GameObject.Find("pausetext").GetComponent<TextMesh>().text);
		Game.Play("pad2.Start");
		Assert.Equal(0, Time.timeScale);
		Game.Play("pad1.Start", 2);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Null(GameObject.Find("pausetext"));
	}

	[Fact]
	public void TheBackgroundScrollsWhileTimeRuns() {
		Game.Load(Scenes.Lobby);
		var mat = GameObject.Find("background").GetComponent<multiback>().mat;
		Game.Play("", 2);
		Assert.Equal(2 * 0.02f / 70, mat.mainTextureOffset.x, 6);
		Time.timeScale = 0;
		// At timeScale 0, deltaTime is 0.02 × 0 = 0, so the offset must not move.
		Game.Play("", 2);
		Assert.Equal(2 * 0.02f / 70, mat.mainTextureOffset.x, 6);
	}

	[Fact]
	public void NormalGravityReturnsWhenTheLastChangeEnds() {
		Players(2);
		Game.Load(Scenes.Arena);
		var grav = GameObject.Find("gravity").GetComponent<gravController>();
		// Gravity is zeroed so the checks show whether UnchangeGrav wrote the normal gravity back.
		Physics.gravity = Vector3.zero;
		grav.ChangeGrav();
		grav.ChangeGrav();
		grav.UnchangeGrav();
		Assert.Equal(0, Physics.gravity.y);
		grav.UnchangeGrav();
		Assert.Equal(-17.47f, Physics.gravity.y);
		// An extra end leaves the count at zero, so two new changes still need two ends.
		grav.UnchangeGrav();
		grav.ChangeGrav();
		grav.ChangeGrav();
		Physics.gravity = Vector3.zero;
		grav.UnchangeGrav();
		Assert.Equal(0, Physics.gravity.y);
	}
}
