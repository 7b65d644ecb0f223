using UnityEngine;

public class busSpawnPoint : MonoBehaviour {
	//the bus each player drives in the arena
	public static int Player1BusSelection, Player2BusSelection, Player3BusSelection, Player4BusSelection;
	static int lastSelection;

	//player is one-based
	public static void SetPlayerConfig(int player, int bus){
		lastSelection = bus;
		switch(player){
		case 1: Player1BusSelection = bus; break;
		case 2: Player2BusSelection = bus; break;
		case 3: Player3BusSelection = bus; break;
		case 4: Player4BusSelection = bus; break;
		}
	}

	//single bus mode: everyone gets the bus that was set last
	public static void MakePlayersSame(){
		Player1BusSelection = Player2BusSelection = Player3BusSelection = Player4BusSelection = lastSelection;
	}
}
