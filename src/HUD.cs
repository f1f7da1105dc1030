/*
 * Runs the in-level interface: the countdown timer, health bars and portraits, and modal dialogs
 * for objective, pause, failure, completion and rating. Game events arrive through public calls
 * such as PlayerDeathTrigger, OpponentDeathTrigger and showLevelCompleteDialogWithDelay. Each one
 * sets GameContants.currentGameState to Pause and starts showDialogWithDelay, which hides the
 * touch controls, slows time during the delay and then opens the panel with the matching dialog.
 * Dialog buttons call gameResumed, gameRestart, showHomeScreen or showNextLevel; the last three
 * destroy the player, opponent and controls before loading the Loading scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HUD : MonoBehaviour {

    public enum Dialogs { Objective, Paused ,Failed,Complete,RateUs};
    public Dialogs currentDialog;
    // public attributes
    public GameObject dialogPanel;
    public GameObject levelCompleteDialog;
    public GameObject levelFailedDialog;
    public GameObject levelPausedDialog;
    public GameObject levelObjectiveDialog;
    public GameObject rateUSDialog;
    public Text objectiveTxt;
    public Text rateUsTxt;
    public Text timmerTxt;
    public Text levelFailTitleTxt;
    public GameObject[] userControls;
    public GameObject mPlayer;
    public GameObject mOpponent;
    public Slider playerSlider;
    public Slider opponentSlider;
    public Sprite[] playerImages;
    public Image player;
    public Image opponent;

    /// <summary>
    /// Seconds left on the level clock; Start resets it to 300, overriding any value set in the
    /// inspector.
    /// </summary>
    public int TimeInHand=300;

    /// <summary>
    /// A single cached wait object, reused by every tick of the countdown.
    /// </summary>
    private WaitForSeconds timeDelay = new WaitForSeconds(1);

    // Set once the level is won or lost: the countdown stops and no second completion opens.
    private bool isLevelOver = false;



    void Awake()
    {
    }

	// Use this for initialization
	void Start () {
       // Restores normal speed in case a dialog in a previous scene left time slowed or nearly
       // frozen.
       Time.timeScale=1;
        TimeInHand = 300;
        SoundManager.Instance.PlayMusic(1);
        if (GameContants.isDungeonMode)
        {
     
            // Dungeon mode has no time limit, so the timer's parent object is hidden and no
            // countdown starts.
            timmerTxt.transform.parent.gameObject.SetActive(false);
            objectiveTxt.text = GameContants.dungeonModeObjectiveText;
            StartCoroutine(showDungeonLevelObjectiveWithDelay(1));
        }
        else
        {
            objectiveTxt.text = GameContants.objectivesText[GameContants.currentLevel];
            ShowTimmer();
        }

	}

    void ShowTimmer() {
        GameContants.currentGameState = (int)GameContants.GameStates.Pause;
            StartCoroutine(showTimeState());
    }

    /// <summary>
    /// Each run waits one second of scaled time, decrements the clock, then starts a fresh copy of
    /// itself. Example: from 300 it reaches 0 after 300 ticks and opens the failed dialog titled
    /// "Time's Up!".
    /// </summary>
    IEnumerator showTimeState() {
        yield return timeDelay;
            // Ends the chain once a win or loss has been recorded.
            if (isLevelOver)
            {
                yield break;
            }
            TimeInHand--;
            if (TimeInHand <= 0)
            {
                levelFailTitleTxt.text = "Time's Up!";
                showLevelFailedDialogWithDelay( 1);
            }
            else
            {
                timmerTxt.text = TimeInHand + string.Empty;
                StartCoroutine(showTimeState());
            }
    
    }

    IEnumerator showDungeonLevelObjectiveWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        showLevelObjectiveDialogWithDelay(0);
    }
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Shows or hides every on-screen control object together.
    /// </summary>
    void HideAndShowUserControls(bool isState) { 
     
        for(int controlIterator=0;controlIterator<userControls.Length;controlIterator++)
        {
            userControls[controlIterator].SetActive(isState);
        }
    }

    public void showLevelObjectiveDialogWithDelay(float delay)
    {
        GameContants.currentGameState = (int)GameContants.GameStates.Pause;
        StartCoroutine(showDialogWithDelay(delay, Dialogs.Objective));
    }

    public void showLevelPausedDialogWithDelay(float delay)
    {
        SoundManager.Instance.PlaySound(0);
        GameContants.currentGameState = (int)GameContants.GameStates.Pause;
        StartCoroutine(showDialogWithDelay(delay, Dialogs.Paused));
    }

    public void showLevelFailedDialogWithDelay(float delay)
    {
        GameContants.currentGameState = (int)GameContants.GameStates.Pause;
        // Marking the level over stops the countdown and makes any later completion request do
        // nothing.
        isLevelOver = true;
        StartCoroutine(showDialogWithDelay(delay, Dialogs.Failed));
    }
    public void showLevelCompleteDialogWithDelay(float delay)
    {
        GameContants.currentGameState = (int)GameContants.GameStates.Pause;
        // Enemy deaths, item pickups and the opponent's death can all request completion, but the
        // dialog, and with it the 500-coin reward, opens only for the first request.
        if (!isLevelOver)
        {
            isLevelOver = true;
            StartCoroutine(showDialogWithDelay(delay, Dialogs.Complete));
        }
    }

    public void showLevelRateUsDialogWithDelay(float delay)
    {
        GameContants.currentGameState = (int)GameContants.GameStates.Pause;
        StartCoroutine(showDialogWithDelay(delay, Dialogs.RateUs));
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so at timeScale 0.2 a delay of 1 lasts about five real
    /// seconds, producing slow motion before the dialog. Time returns to normal when the dialog
    /// opens, except for the pause dialog, which drops it to 0.001.
    /// </summary>
    IEnumerator showDialogWithDelay(float delay, Dialogs ID)
    {
        HideAndShowUserControls(false);
        Time.timeScale = 0.2f;
        yield return new WaitForSeconds(delay);
        Time.timeScale = 1;

        dialogPanel.SetActive(true);

        switch (ID)
        {
            case Dialogs.Objective:
                showLevelObjectiveDialog();
                break;
            case Dialogs.Paused:
                Time.timeScale = 0.001f;
                showLevelPausedDialog();
                break;

            case Dialogs.Failed:
                showLevelFailedDialog();
                break;

            case Dialogs.Complete:
                showLevelCompleteDialog();
                break;

            case Dialogs.RateUs:
                showLevelRateUsDialog();
                break;

        }
    }

    public void showLevelObjectiveDialog()
    {
        // Restarts the gameplay music when the objective appears.
        SoundManager.Instance.PlayMusic(1);
        levelFailedDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        levelPausedDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        HideAndShowUserControls(false);
        levelObjectiveDialog.SetActive(true);
    }


    public void HideObjectiveDialog()
    {
        SoundManager.Instance.PlaySound(0);
        HideAndShowUserControls(true);
        levelFailedDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        levelPausedDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        dialogPanel.SetActive(false);
    }

    public void showLevelPausedDialog()
    {
        // Each dialog that pauses or ends play asks AdsManager for an interstitial through its
        // counter method.
        AdsManager.Instance.showInterstitialAdsInCounter();

            levelFailedDialog.SetActive(false);
            levelCompleteDialog.SetActive(false);
            levelObjectiveDialog.SetActive(false);
            rateUSDialog.SetActive(false);
            levelPausedDialog.SetActive(true);

            // The lock-on marker is found by its instance name. Pausing only hides its image so
            // that gameResumed can show it again, while failure and completion deactivate the
            // whole object.
            GameObject target = GameObject.Find("lockOnSprite(Clone)");
            if (target != null)
            {
                target.GetComponent<Image>().enabled = false;
            }
    }
    public void showLevelFailedDialog()
    {
        AdsManager.Instance.showInterstitialAdsInCounter();
        SoundManager.Instance.PlaySound(1);
        levelPausedDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelFailedDialog.SetActive(true);

        GameObject target = GameObject.Find("lockOnSprite(Clone)");
        if (target != null)
        {
            target.SetActive(false);
        }
    }

    public void showLevelCompleteDialog()
    {
        AdsManager.Instance.showInterstitialAdsInCounter();
        SoundManager.Instance.PlaySound(2);
        // Removes the player, opponent and controls while the completion dialog is shown.
        DestroyExtraAssets();
        levelPausedDialog.SetActive(false);
        levelFailedDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);

        // Each win adds 500 coins and saves them at once under the key COINS_IN_HAND, the same key
        // MainMenus reads when it first starts.
        GameContants.coinsInHand += 500;
        PlayerPrefs.SetInt(string.Empty+GameContants.PlayPrefNames.COINS_IN_HAND, GameContants.coinsInHand);
		PlayerPrefs.Save ();
        levelCompleteDialog.SetActive(true);
        // The rating dialog opens on top of the completion dialog only while the RateUs flag is
        // unset.
        showLevelRateUsDialog();

        GameObject target = GameObject.Find("lockOnSprite(Clone)");
        if (target != null)
        {
            target.SetActive(false);
        }
    }

    public void showLevelRateUsDialog()
    {
        // RateUs stays 0 until this prompt has been shown once or the player has tapped Rate in
        // the main menu; after that, neither the prompt nor the menu button appears.
        if (PlayerPrefs.GetInt("RateUs", 0) == 0)
        {
            PlayerPrefs.SetInt("RateUs", 1);
            PlayerPrefs.Save();
            rateUsTxt.text = GameContants.rateUsText;
            rateUSDialog.SetActive(true);
        }
    }

    /// <summary>
    /// Setting time back to 1 undoes the near-freeze from the pause dialog, and the state returns
    /// to GamePlay.
    /// </summary>
    public void gameResumed()
    {
        Time.timeScale = 1;
        SoundManager.Instance.PlaySound(0);
        HideAndShowUserControls(true);

        GameContants.currentGameState = (int)GameContants.GameStates.GamePlay;
        levelPausedDialog.SetActive(false);
        levelFailedDialog.SetActive(false);
        levelObjectiveDialog.SetActive(false);
        rateUSDialog.SetActive(false);
        levelCompleteDialog.SetActive(false);
        dialogPanel.SetActive(false);

        GameObject target = GameObject.Find("lockOnSprite(Clone)");
        if (target != null)
        {
            target.GetComponent<Image>().enabled = true;
        }
    }
    public void gameRestart()
    {
        SoundManager.Instance.PlaySound(0);
        DestroyExtraAssets();
            // currentScene is left unchanged, so the Loading scene reloads the same gameplay
            // scene.
            SceneManager.LoadScene((int)GameContants.SceneNames.Loading);  
    }

    /// <summary>
    /// DestroyImmediate removes these objects at once rather than at the end of the frame.
    /// </summary>
    void DestroyExtraAssets() {
        // Destroy extra assets which messing in memory
        for (int x = 0; x < userControls.Length; x++)
        {
            if (userControls[x] != null)
            {
                DestroyImmediate(userControls[x]);
            }
        }

        DestroyImmediate(mPlayer);
        DestroyImmediate(mOpponent);
    }

    public void showHomeScreen()
    {
        SoundManager.Instance.PlaySound(0);
        DestroyExtraAssets();
        GameContants.currentScene = (int)GameContants.SceneNames.MainMenu;
            SceneManager.LoadScene((int)GameContants.SceneNames.Loading);
    }

    public void showNextLevel()
    {
        SoundManager.Instance.PlaySound(0);
        DestroyExtraAssets();
        GameContants.currentScene = (int)GameContants.SceneNames.MainMenu;
        GameContants.isLevelSelectionMenu = true;
            SceneManager.LoadScene((int)GameContants.SceneNames.Loading);
    }

    public void CloseCurrentDialog(GameObject currentDialog)
    { 
        SoundManager.Instance.PlaySound(0);
        currentDialog.SetActive(false);
    }

    public void RateUs(GameObject currentDialog)
    { 
        SoundManager.Instance.PlaySound(0);
        CloseCurrentDialog(currentDialog);
        Application.OpenURL(GameContants.RateUS);
    }

    public void ToggleCameraState()
    {
        SoundManager.Instance.PlaySound(0);
        // The toggle is kept in GameContants so it persists across scene loads, and it is then
        // applied to the main camera's vThirdPersonCamera lock.
        GameContants.isGPCameraFixed=!GameContants.isGPCameraFixed;

        Camera.main.GetComponent<vThirdPersonCamera>().lockCamera = GameContants.isGPCameraFixed;
    }

    public void SetCurrentPlayer(GameObject pPlayer, int pPlayerID) {

        mPlayer = pPlayer;
        // pPlayerID indexes playerImages, so it must be below that array's length.
        player.sprite = playerImages[pPlayerID];
    }

    public void SetCurrentOpponent(GameObject pOpponent, int pOpponentID)
    {

        mOpponent = pOpponent;
        opponent.sprite = playerImages[pOpponentID];
    }

    /// <summary>
    /// The maximum is set first so that the current value is clamped against the new range rather
    /// than the old one.
    /// </summary>
    public void changePlayerHealth(float pMax ,float pCurrentVal) {
        playerSlider.maxValue = pMax;
        playerSlider.value = pCurrentVal;
    }
    public void changeOpponentHealth(float pMax, float pCurrentVal)
    {
        opponentSlider.maxValue = pMax;
        opponentSlider.value = pCurrentVal;
    }


    public void PlayerDeathTrigger(){
        levelFailTitleTxt.text = "You Lost!";
        showLevelFailedDialogWithDelay(1);
    }
    public void OpponentDeathTrigger()
    {
		// In dungeon mode an opponent's death does not end the level; instead, the LevelLoader on
		// this same object spawns a new random opponent.
		if (GameContants.isDungeonMode) {
			AdsManager.Instance.showInterstitialAdsInCounter ();
            GetComponent<LevelLoader>().ShowGameCharacters();
		} else {
			showLevelCompleteDialogWithDelay (1);
		}
    }

}
