using UnityEngine;

public class ContentLocking {
	//one flag per bus id 0..11; nothing here locks a bus
	public static bool[] BussesUnlocked = { true, true, true, true, true, true, true, true, true, true, true, true };
}
