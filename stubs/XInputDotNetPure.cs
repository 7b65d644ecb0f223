// Stand-in for the XInputDotNetPure pad library. A pad is a device: its buttons and left stick read
// what the example holds for this frame ("pad1.A", "pad2.X=-1"). An index outside One..Four, which
// keyboard players pass, or a pad that nothing presses, reads as released with the stick centred.
namespace XInputDotNetPure;

public enum PlayerIndex { One, Two, Three, Four }
public enum ButtonState { Pressed, Released }

public struct GamePadButtons { public ButtonState A, B, Start, LeftShoulder, RightShoulder; }
public struct GamePadThumbSticks {
	public StickValue Left;
	public struct StickValue { public float X, Y; }
}
public struct GamePadState { public GamePadButtons Buttons; public GamePadThumbSticks ThumbSticks; }

public static class GamePad {
	public static GamePadState GetState(PlayerIndex index) {
		string pad = (uint)index < 4 ? "pad" + ((int)index + 1) + "." : "none.";
		ButtonState button(string name) => UnityEngine.Input.Held(pad + name) ? ButtonState.Pressed : ButtonState.Released;
		return new GamePadState {
			Buttons = { A = button("A"), B = button("B"), Start = button("Start"), LeftShoulder = button("LeftShoulder"), RightShoulder = button("RightShoulder") },
			ThumbSticks = { Left = { X = UnityEngine.Input.GetAxis(pad + "X"), Y = UnityEngine.Input.GetAxis(pad + "Y") } }
		};
	}
}
