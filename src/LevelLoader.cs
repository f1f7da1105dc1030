/*
 * Spawns the player and opponent prefabs at set positions when the gameplay scene starts, facing
 * each other at 45 and -135 degrees. Story mode uses the indices chosen in the menu, while dungeon
 * mode uses the last player prefab and a random opponent.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {

    public Vector3 currentPlayerPosition;
    public Vector3 opponentPlayerPosition;

    public Transform[] players = new Transform[GameContants.Total_Characteres];
    public Transform[] opponent =new Transform[GameContants.Total_Characteres];

    
	void Start () {

        if (GameContants.isDungeonMode)
        {
            // Random.Range(0, 100) gives 0 to 99, and modulo 6 maps that to opponent index 0 to 5,
            // so the last two prefabs are never picked here.
            Instantiate(opponent[Random.Range(0, 100) % 6], opponentPlayerPosition, Quaternion.Euler(new Vector3(0, -135, 0)));
            // With eight characters, this index is 7.
            Instantiate(players[GameContants.Total_Characteres-1], currentPlayerPosition, Quaternion.Euler(new Vector3(0, 45, 0)));
        }else{

        // Create Player and Opponent
        Instantiate(opponent[GameContants.opponentCharacter], opponentPlayerPosition, Quaternion.Euler(new Vector3(0, -135, 0)));
        Instantiate(players[GameContants.currentCharacter], currentPlayerPosition, Quaternion.Euler(new Vector3(0, 45, 0)));

        }
	}

    public void ShowGameCharacters() { 
            Instantiate(opponent[Random.Range(0, 100) % 6], opponentPlayerPosition, Quaternion.Euler(new Vector3(0, -135, 0)));
    }
}
