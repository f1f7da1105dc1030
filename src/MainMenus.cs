/*
 * Drives the main menu: the main panel, mode selection and a two-stage character carousel in which
 * the player picks a hero and then an opponent. Choices are written to GameContants, and the
 * Loading scene then loads the chosen scene. The coin balance is read from PlayerPrefs once per
 * app session, and the RateUs flag decides whether the rate button is shown. The back key walks
 * back through the panels in the reverse of the order the buttons advance them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenus : MonoBehaviour {


    public GameObject mainMenu;
    public GameObject modeSelection;
    public GameObject characterSelectionMenu;
    public GameObject data3D;
    public GameObject rateUsBtn;
    public Image lastCharacter;
    public Image currentCharacter;
    public Image nextCharacter;
    public Sprite[] heroCharacters;
    public Text playerTitle;
    public Text charSelTitleTxt;
    public Text coinsInHandTxt;
    public Button nextBtn;
    private int lastChar;
    private int nextChar;
    /// <summary>
    /// True while the carousel edits the player's hero and false while it edits the opponent;
    /// PlayerSelection switches it.
    /// </summary>
    private bool isPlayerSelection = true;
    WaitForSeconds charShowDelay = new WaitForSeconds(0.5f);
    WaitForSeconds opponentShowDelay = new WaitForSeconds(0.5f);


    void Start() { 
        Time.timeScale = 1;
        mainMenu.SetActive(true);
        // isPrefInitialized is static, so the stored balance is read only on the first menu visit,
        // and later visits keep the in-memory value that wins have raised. With nothing saved, the
        // balance starts at 500.
        if (!GameContants.isPrefInitialized)
        {
            GameContants.isPrefInitialized = true;
            GameContants.coinsInHand = PlayerPrefs.GetInt(string.Empty + GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.Default_Coins_In_Hand);
            PlayerPrefs.Save();
        }

        coinsInHandTxt.text = "$ "+GameContants.coinsInHand;
        SoundManager.Instance.PlayMusic(0);

        if (PlayerPrefs.GetInt("RateUs", 0) == 0)
        {
            rateUsBtn.SetActive(true);
        }
        else {
            rateUsBtn.SetActive(false);
        }
    }

    void Update() {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackKeyPressed();
        }
    }

    public void PlayGame() {

        SoundManager.Instance.PlaySound(0);
        modeSelection.SetActive(true);
        mainMenu.SetActive(false);

    }
    public void ModeSelection(int modeID) {

        SoundManager.Instance.PlaySound(0);

        // A modeID of 0 opens character selection for story mode, 1 starts dungeon mode at level
        // 0, and any other value does nothing.
        if (modeID == 0)
        {
            characterSelectionMenu.SetActive(true);
            modeSelection.SetActive(false);
            
        }
        else if (modeID == 1)
        {
            // Clears the menu's 3D scene objects before leaving.
            for (int iterator = 0; iterator < data3D.transform.childCount; iterator++)
            {
                Destroy(data3D.transform.GetChild(iterator).gameObject);
            }
            GameContants.currentLevel = 0;
            GameContants.isDungeonMode = true;
            GameContants.currentScene = (int)GameContants.SceneNames.DungeonMode;
                SceneManager.LoadScene((int)GameContants.SceneNames.Loading);

        }
    }

    /// <summary>
    ///  Character Selection Next Previous Logic
    /// </summary>
    /// <param name="pIncrementDecrement"> 1 To Nect , -1 To Previous</param>
    public void NextPreviousCharacter(int pIncrementDecrement)
    {
        if (isPlayerSelection)
        {
             playerTitle.text = "Player Selection";
            charSelTitleTxt.gameObject.SetActive(false);
            StartCoroutine(NextPreviousCharacterCR(pIncrementDecrement));
            // The coroutine runs synchronously up to its first yield, so the index and its
            // neighbours are already updated when the title is re-enabled; the sprites change
            // after the delay.
            charSelTitleTxt.gameObject.SetActive(true);
        }else{
 playerTitle.text = "Opponent Selection";
            charSelTitleTxt.gameObject.SetActive(false);
            StartCoroutine(NextPreviousOpponentCharacterCR(pIncrementDecrement));
            charSelTitleTxt.gameObject.SetActive(true);
        }
    }

    IEnumerator NextPreviousCharacterCR(int pIncrementDecrement)
    {
        // C# remainder keeps the sign, so stepping back from 0 gives (0 - 1) % 8 = -1, which the
        // next check wraps to 7. Stepping forward from 7 gives 8 % 8 = 0.
        GameContants.currentCharacter = (GameContants.currentCharacter + pIncrementDecrement) % GameContants.Total_Characteres;
        // If Prevoius Btn Pressed then current Character index become -ve
        if (GameContants.currentCharacter < 0)
        { 
            GameContants.currentCharacter = (GameContants.Total_Characteres - 1);
        }

        // Example: at index 7, next wraps to 0 and last is 6; at index 0, last wraps to 7 and next
        // is 1.
        if (GameContants.currentCharacter >= (GameContants.Total_Characteres - 1))
        {
            nextChar = 0;
        }
        else
        {
            nextChar = (GameContants.currentCharacter + 1) % GameContants.Total_Characteres;
        }


        if (GameContants.currentCharacter > 0)
        {
            lastChar = (GameContants.currentCharacter - 1) % GameContants.Total_Characteres;
        }
        else
        {
            lastChar = GameContants.Total_Characteres - 1;
        }

        // Activate Gameobject Again
        currentCharacter.transform.parent.gameObject.SetActive(false);

        // Turning the parent off and back on reruns the enable callbacks on it and its children
        // before the sprites change.
        currentCharacter.transform.parent.gameObject.SetActive(true);

        yield return charShowDelay;
        
        lastCharacter.sprite = heroCharacters[lastChar];
        currentCharacter.sprite = heroCharacters[GameContants.currentCharacter];
        nextCharacter.sprite = heroCharacters[nextChar];

        // The last hero stays locked until the balance reaches 2000 coins. While it is locked, the
        // overlay explains why and the next button is disabled, so that hero cannot be chosen.
        if (GameContants.currentCharacter == GameContants.Total_Characteres - 1)
        {
            // Locked Character
            if (GameContants.coinsInHand >= 2000)
            { // Character Unlocked

                currentCharacter.transform.GetChild(0).gameObject.SetActive(false);
                nextBtn.interactable = true;
            }
            else
            {
                currentCharacter.transform.GetChild(0).gameObject.SetActive(true);
                currentCharacter.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                currentCharacter.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "It'll be available After Getting $ 2,000!";
                nextBtn.interactable = false;
            }
        }
        else {
            nextBtn.interactable = true;
            currentCharacter.transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    IEnumerator NextPreviousOpponentCharacterCR(int pIncrementDecrement)
    {
        GameContants.opponentCharacter = (GameContants.opponentCharacter + pIncrementDecrement) % GameContants.Total_Characteres;
        // If Prevoius Btn Pressed then current Character index become -ve
        if (GameContants.opponentCharacter < 0)
        {
            GameContants.opponentCharacter = (GameContants.Total_Characteres - 1);
        }

        if (GameContants.opponentCharacter >= (GameContants.Total_Characteres - 1))
        {
            nextChar = 0;
        }
        else
        {
            nextChar = (GameContants.opponentCharacter + 1) % GameContants.Total_Characteres;
        }


        if (GameContants.opponentCharacter > 0)
        {
            lastChar = (GameContants.opponentCharacter - 1) % GameContants.Total_Characteres;
        }
        else
        {
            lastChar = GameContants.Total_Characteres - 1;
        }

        // Activate Gameobject Again
        currentCharacter.transform.parent.gameObject.SetActive(false);

        currentCharacter.transform.parent.gameObject.SetActive(true);

        yield return opponentShowDelay;

        lastCharacter.sprite = heroCharacters[lastChar];
        currentCharacter.sprite = heroCharacters[GameContants.opponentCharacter];
        nextCharacter.sprite = heroCharacters[nextChar];

      
        // The opponent cannot be the player's hero, and that choice is blocked the same way as a
        // locked hero. This branch does not apply the coin lock.
        if (GameContants.currentCharacter == GameContants.opponentCharacter)
        { // Hero cannot be a player as well as a opponent 
            currentCharacter.transform.GetChild(0).gameObject.SetActive(true);
            currentCharacter.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            currentCharacter.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "You've been selected this hero as a player!";
            nextBtn.interactable = false;
        }
        else
        {
            nextBtn.interactable = true;
            currentCharacter.transform.GetChild(0).gameObject.SetActive(false);
        }

    }

    // Player Selection
    public void PlayerSelection(bool isBackPressed)
    {
        SoundManager.Instance.PlaySound(0);
        if (isPlayerSelection)
        {
            isPlayerSelection = false;
            // This also steps the index by one. Entering opponent selection moves
            // opponentCharacter from 1 to 2; going back shows the chosen hero unchanged.
            NextPreviousCharacter(1);// For Show player and Opponent perfectly
        }
        else if (isBackPressed)
        {
            isPlayerSelection = true;
            NextPreviousCharacter(0);// For Show player and Opponent perfectly
        }
        else {
            // A third confirm starts story mode. DungeonMode is the gameplay scene for both modes,
            // and isDungeonMode set to false selects story behaviour in HUD and LevelLoader.
            for (int iterator = 0; iterator < data3D.transform.childCount; iterator++)
            {
                Destroy(data3D.transform.GetChild(iterator).gameObject);
            }

            GameContants.isDungeonMode = false;
            GameContants.currentScene = (int)GameContants.SceneNames.DungeonMode;
                SceneManager.LoadScene((int)GameContants.SceneNames.Loading);
        }
    }

    public void MoreGames() {

        SoundManager.Instance.PlaySound(0);
        Application.OpenURL(GameContants.MoreGames);
    }

    public void RateUs()
    {
        SoundManager.Instance.PlaySound(0);
        Application.OpenURL(GameContants.RateUS);

        // Tapping Rate marks the prompt as done, which also stops the in-game rating dialog from
        // appearing.
        PlayerPrefs.SetInt("RateUs", 1);
        PlayerPrefs.Save();
        rateUsBtn.SetActive(false);
    }

    public void PrivacyPolice()
    {
        SoundManager.Instance.PlaySound(0);
        Application.OpenURL(GameContants.PrivacyPolice);
    }

    public void ExistGame() {
        SoundManager.Instance.PlaySound(0);
        BackKeyPressed();
    }

    /// <summary>
    /// Panels are checked from the outermost inward. On the main menu the app quits, and from mode
    /// selection it returns to the main menu. Opponent selection steps back to player selection,
    /// and player selection goes back to mode selection.
    /// </summary>
    public void BackKeyPressed() {
        SoundManager.Instance.PlaySound(0);
        if (mainMenu.activeSelf)
        {
            Application.Quit();
        }
        else if (modeSelection.activeSelf)
        {
            mainMenu.SetActive(true);
            modeSelection.SetActive(false);
            AdsManager.Instance.showInterstitialAdsInCounter();
        }
        else if (characterSelectionMenu.activeSelf)
        {
            AdsManager.Instance.showInterstitialAdsInCounter();
            if (isPlayerSelection)
            {
                modeSelection.SetActive(true);
                characterSelectionMenu.SetActive(false);
            }
            else
            {
                PlayerSelection(true);
            }
        }
    }
}
