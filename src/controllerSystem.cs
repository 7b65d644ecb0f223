using UnityEngine;

public class controllerSystem {
	//how many players play, and the control type of each (0 arrow keys, 1 WASD, 2 to 5 pads One to Four)
	public static int NumPlayers;
	public static int Player1Config, Player2Config, Player3Config, Player4Config;

	//player is one-based
	public static void SetPlayerConfig(int player, int config){
		switch(player){
		case 1: Player1Config = config; break;
		case 2: Player2Config = config; break;
		case 3: Player3Config = config; break;
		case 4: Player4Config = config; break;
		}
	}
}
