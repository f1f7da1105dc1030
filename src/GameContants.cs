/*
 * Holds the game's shared settings and the session state that the menu, loading and gameplay
 * scripts read and write across scene loads. Every field is static, so the chosen level,
 * characters, scene to load and coin balance carry over from the main menu through the loading
 * scene into gameplay.
 */
using UnityEngine;

public static class GameContants
{

    // PlayerPref names
	public enum PlayPrefNames{
		UNLOCK_LEVEL=0,
		UNLOCK_VEHICLE=1000,
		/// <summary>
		/// Keys are built as string.Empty plus the member, which gives the member name (for example
		/// COINS_IN_HAND), so these numeric values never appear in the stored key.
		/// </summary>
		COINS_IN_HAND=2000 
	};
    /// <summary>
    /// These are cast to int and passed to SceneManager as build indices, so their order must match
    /// the build list: MainMenu 0, DungeonMode 1, Loading 2.
    /// </summary>
    public enum SceneNames { MainMenu, DungeonMode, Loading };

    #region AppConstants


    public const string MoreGames = "https://play.google.com/store/apps/developer?id=Sample+Developer";
    public const string RateUS = "market://details?id=com.example.Superhero.Ninja.Creed.vs.Ninja.Assassin.Odyssey";
    public const string PrivacyPolice = "https://docs.google.com/document/d/EXAMPLE_DOCUMENT_ID/edit?usp=sharing";
    public const int Total_Levels = 10;
    public const int Total_Characteres=8;
    public const int Default_Coins_In_Hand = 500;
    public const string rateUsText = "Do you want to rate us?";
    public static bool isDungeonMode=false;
    public static bool isGPCameraFixed = false;
    public static bool isPrefInitialized = false;
    public static bool isLevelSelectionMenu = false;
    /// <summary>
    /// Indexes objectivesText and Enemy_Death_Required_Counter, both of which have ten entries, so
    /// it must stay below Total_Levels.
    /// </summary>
    public static int currentLevel = 0;
    public static int currentCharacter = 0;
    public static int opponentCharacter = 1;
    public static int currentScene = 0;
    /// <summary>
    /// Holds a GameStates value as an int; the starting 1 is GamePlay.
    /// </summary>
    public static int currentGameState=1;
    public static int coinsInHand = 0;
    public static string[] objectivesText = { 
        "Kill all the enemies which they are placed on castle gate.",
        "Climb over the wooden boxes and go inside the castle, kill all the guards which placed on wall.",
        "Kill all the enemies which come into your way to escape the friend from castle.",
        "Find the Magna Carta inside the building.",
        "Takeout all of them.",
        "Takeout all of them and clear the Royal Gate.",
        "Need a key to escape the Priest, He captured by Royal guards!",
        "Find the Treasure Chest inside the secret room!",
        "Kill the Royal Captain guard!",
        "It is final challange for you, kill the King of Castle!"
    };

    public static string[] vehiclePrices = {
        "0",
        "2,000",
        "2,500",
        "3,000"
    };

    /// <summary>
    /// Kills needed per level, indexed by currentLevel. A -1 entry marks a level that
    /// GamePlayController completes on collected items alone, for example level 3.
    /// </summary>
    public static int[] Enemy_Death_Required_Counter = { 
        5, /* Level0 */
        6, /* Level1 */
        8, /* Level2 */
        -1,/* Level3 */
        10,/* Level4 */
        14,/* Level5 */
        12,/* Level6 */
        -1,/* Level7 */
        1,/* Level8 */
        1,/* Level9 */
    };

    public static string dungeonModeObjectiveText = "It's time to cross the barrier of fear and kill all the enemies!";

    public enum GameStates
    {
        Pause,
        GamePlay
    }

    #endregion

}
