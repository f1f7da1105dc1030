/*
 * Plays levels end to end through the Host commands and checks the printed dump, objects found by
 * name and the PlayerPrefs file. Each test launches, walks from the main menu into a story level
 * (mode 0) or dungeon mode (mode 1), then drives the fight with hit, kill, touch and wait
 * commands. A later Launch in the same test resets every static but reuses the same prefs file
 * unless it is deleted first, so coins and the rating prompt carry over between runs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Host
{
    [Fact]
    public void StoryLevel_StartsThroughLoadingWithTheChosenFighters()
    {
        Launch();
        // This is EnterStoryLevel's path without its final wait 0.2, so the two back-to-back show
        // commands land in the loading scene 2 and must catch its label once enabled and once
        // disabled; the following wait 0.1 reaches scene 1.
        string loading = Play("MainMenus.PlayGame", "MainMenus.ModeSelection 0", "MainMenus.PlayerSelection false", "wait 0.5", "MainMenus.PlayerSelection false", "show", "show");
        Assert.Contains("scene 2", loading);
        Assert.Contains("LoadingLabel Text(text=Loading..., enabled=True)", loading);
        Assert.Contains("LoadingLabel Text(text=Loading..., enabled=False)", loading);
        string screen = Play("wait 0.1", "show");
        Assert.Contains("scene 1", screen);
        Assert.Contains("Music AudioSource(clip=gamePlayMusic, mute=False", screen);
        Assert.Contains("\nHero0(Clone)", screen);
        Assert.Contains("\nOpponent2(Clone)", screen);
        Assert.Contains("PlayerPortrait Image(sprite=Portrait0,", screen);
        Assert.Contains("OpponentPortrait Image(sprite=Portrait2,", screen);
        Assert.Contains("PlayerHealth Slider(maxValue=100, value=100", screen);
        Assert.Contains("OpponentHealth Slider(maxValue=100, value=100", screen);
        Assert.Contains("TimerText Text(text=300,", screen);
        // The hero spawns at the origin and the opponent at (10, 0, 10).
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Hero0(Clone)").transform.localPosition);
        Assert.Equal(new Vector3(10, 0, 10), GameObject.Find("Opponent2(Clone)").transform.localPosition);
    }

    [Fact]
    public void DungeonMode_PlaysTheLastHeroWithoutTimer()
    {
        Launch();
        // Mode 1 skips both character selections: the hero is always the last one, Hero7, with no
        // timer panel.
        string screen = Play("MainMenus.PlayGame", "MainMenus.ModeSelection 1", "wait 0.2", "show");
        Assert.Contains("\nHero7(Clone)", screen);
        Assert.Contains("PlayerPortrait Image(sprite=Portrait7,", screen);
        // Only the range of the opponent is fixed, so any of Opponent0 to Opponent5 passes.
        Assert.Matches("\nOpponent[0-5]\\(Clone\\)", screen);
        Assert.DoesNotContain("TimerPanel", screen);
    }

    [Fact]
    public void DungeonOpponent_ComesBackInsteadOfCompleting()
    {
        Launch();
        Play("MainMenus.PlayGame", "MainMenus.ModeSelection 1", "wait 0.2");
        // Two lethal hits 0.1 s apart, then 6 s: an interstitial ad is shown and the opponent is
        // back at full health, with no complete dialog.
        string output = Play("hit opponent 100", "wait 0.1", "hit opponent 100", "wait 6", "show");
        Assert.Contains("Interstitial ad 1", output);
        // Exactly three output lines may begin with Opponent once it has come back.
        Assert.Equal(3, output.Split('\n').Count(l => l.StartsWith("Opponent")));
        Assert.Contains("OpponentHealth Slider(maxValue=100, value=100", output);
        Assert.DoesNotContain("CompleteDialog", output);
    }

    [Fact]
    public void Countdown_EndsInTimesUpAfterTheSlowMotion()
    {
        Launch();
        EnterStoryLevel();
        // The clock starts at 300; 3.5 s in, it reads 297, so it counts down in whole seconds.
        Assert.Contains("TimerText Text(text=297,", Play("wait 3.5", "show"));
        // Running out prints time scale 0.2 but no failed dialog yet; within 2 more seconds the
        // dialog appears titled Time's Up.
        string screen = Play("wait 300", "show");
        Assert.Contains("time scale 0.2", screen);
        Assert.DoesNotContain("FailedDialog", screen);
        screen = Play("wait 2", "show");
        Assert.Contains("FailedDialog", screen);
        Assert.Contains("FailTitle Text(text=Time's Up!", screen);

        // Second run: an opponent beaten before the clock ends gives the complete dialog even 310
        // s later, with no failure.
        Launch();
        EnterStoryLevel();
        screen = Play("hit opponent 100", "wait 310", "show");
        Assert.Contains("CompleteDialog", screen);
        Assert.DoesNotContain("FailedDialog", screen);
    }

    [Fact]
    public void ObjectiveDialog_ShowsTheLevelObjectiveAndHides()
    {
        Launch();
        EnterStoryLevel();
        // Delay 0 opens the dialog at once with the first objectivesText entry; while it is up the
        // joystick is absent, and hiding it removes the panel and restores the joystick.
        string screen = Play("HUD.showLevelObjectiveDialogWithDelay 0", "show");
        Assert.Contains("ObjectiveText Text(text=" + GameContants.objectivesText[0], screen);
        Assert.DoesNotContain("Joystick", screen);
        screen = Play("HUD.HideObjectiveDialog", "show");
        Assert.DoesNotContain("DialogPanel", screen);
        Assert.Contains("Joystick", screen);
    }

    [Fact]
    public void DungeonObjective_OpensByItself()
    {
        Launch();
        Play("MainMenus.PlayGame", "MainMenus.ModeSelection 1", "wait 0.2");
        // Right after entering dungeon mode there is no objective dialog; 6 s later it has opened
        // by itself with the dungeon text.
        Assert.DoesNotContain("ObjectiveDialog", Play("show"));
        Assert.Contains("ObjectiveText Text(text=" + GameContants.dungeonModeObjectiveText, Play("wait 6", "show"));
    }

    [Fact]
    public void Pause_NearlyStopsTimeUntilResumed()
    {
        Launch();
        EnterStoryLevel();
        // After delay 1 and 5 s of waiting, the paused dialog is up, time scale is 0.001 and the
        // lock-on sprite is disabled.
        string screen = Play("HUD.showLevelPausedDialogWithDelay 1", "wait 5", "show");
        Assert.Contains("PausedDialog", screen);
        Assert.Contains("time scale 0.001", screen);
        Assert.Contains("lockOnSprite(Clone) Image(sprite=, enabled=False)", screen);
        // At scale 0.001, 20 s of waiting is 0.02 s of game time, so the timer line captured here
        // must reappear unchanged.
        string timer = screen.Split('\n').First(l => l.Contains("TimerText"));
        Assert.Contains(timer, Play("wait 20", "show"));
        // Resuming restores scale 1, removes the dialog panel and brings back the joystick and the
        // lock-on sprite.
        screen = Play("HUD.gameResumed", "show");
        Assert.Contains("time scale 1", screen);
        Assert.DoesNotContain("DialogPanel", screen);
        Assert.Contains("Joystick", screen);
        Assert.Contains("lockOnSprite(Clone) Image(sprite=, enabled=True)", screen);
    }

    [Fact]
    public void Fight_MovesTheHealthBarsAndThePlayersDeathFails()
    {
        Launch();
        // The sphere sensor is disabled on entry and enabled one second later.
        Assert.Contains("SphereSensor Collider(enabled=False)", EnterStoryLevel());
        // Both bars start at 100: a 30 hit leaves 70 and a 40 hit leaves 60.
        string screen = Play("wait 1", "hit player 30", "hit opponent 40", "show");
        Assert.Contains("SphereSensor Collider(enabled=True)", screen);
        Assert.Contains("PlayerHealth Slider(maxValue=100, value=70", screen);
        Assert.Contains("OpponentHealth Slider(maxValue=100, value=60", screen);
        // A further 70 takes the player from 70 to 0, and within 5 s the You Lost dialog and fail
        // sound follow.
        screen = Play("hit player 70", "wait 5", "show");
        Assert.Contains("FailTitle Text(text=You Lost!", screen);
        Assert.Contains("Sound AudioSource(clip=levelFailSound", screen);
    }

    [Fact]
    public void KillsAndItems_CompleteTheLevel()
    {
        Launch();
        EnterStoryLevel();
        // The drop lands with x and z between 22 and 23 and y exactly 0.25, announced by the drop
        // sound.
        string screen = Play("kill 0", "show");
        Assert.Contains("Sound AudioSource(clip=itemDropSound", screen);
        Assert.Contains("  Item0(Clone)", screen);
        Vector3 drop = GameObject.Find("Item0(Clone)").transform.localPosition;
        Assert.True(drop.x >= 22 && drop.x <= 23 && drop.y == 0.25f && drop.z >= 22 && drop.z <= 23);
        // Touching it plays Activate, spawns CollectEffect and the collect sound; 2 s later the
        // item is gone.
        screen = Play("touch Item0(Clone)", "show");
        Assert.Contains("Item0(Clone) plays Activate", screen);
        Assert.Contains("CollectEffect", screen);
        Assert.Contains("Sound AudioSource(clip=itemCollectSound", screen);
        Assert.DoesNotContain("Item0", Play("wait 2", "show"));
        // Both items collected and four kills do not complete the level; the fifth kill, Guard4,
        // does.
        Play("kill 1", "touch Item1(Clone)", "kill Guard2", "kill Guard3");
        Assert.DoesNotContain("CompleteDialog", Play("wait 6", "show"));
        Assert.Contains("CompleteDialog", Play("kill Guard4", "wait 5", "show"));
    }

    [Fact]
    public void Completion_FollowsItemsAndKillTarget()
    {
        Launch();
        EnterStoryLevel();
        // All five kills plus one item are not enough; the second item completes it.
        Play("kill 0", "kill 1", "kill Guard2", "kill Guard3", "kill Guard4", "touch Item0(Clone)");
        Assert.DoesNotContain("CompleteDialog", Play("wait 6", "show"));
        Assert.Contains("CompleteDialog", Play("touch Item1(Clone)", "wait 5", "show"));

        // Fresh prefs and level index 3: two kills and both items complete it; a kill afterwards
        // still leaves 1000 coins, so the reward is added once.
        File.Delete(mPrefs);
        Launch();
        GameContants.currentLevel = 3;
        EnterStoryLevel();
        Assert.Contains("CompleteDialog", Play("kill 0", "kill 1", "touch Item0(Clone)", "touch Item1(Clone)", "wait 5", "show"));
        Play("kill Guard2", "wait 5");
        Assert.Contains("COINS_IN_HAND=1000", File.ReadAllText(mPrefs));

        Launch();
        EnterStoryLevel();
        // With items switched off only kills count: four leave the level open, the fifth completes
        // it.
        GameObject.Find("GamePlay").GetComponent<GamePlayController>().isItemExistInLevel = false;
        Play("kill Guard2", "kill Guard3", "kill Guard4", "kill 0");
        Assert.DoesNotContain("CompleteDialog", Play("wait 6", "show"));
        Assert.Contains("CompleteDialog", Play("kill 1", "wait 5", "show"));
    }

    [Fact]
    public void Item_IsCollectedOnce()
    {
        Launch();
        EnterStoryLevel();
        // A repeat touch at once and another a second later still give one Activate; Item1 was
        // never touched, so only its flag stays false.
        string output = Play("kill 0", "kill 1", "touch Item0(Clone)", "touch Item0(Clone)", "wait 1", "touch Item0(Clone)");
        Assert.Single(output.Split('\n'), l => l.Contains("plays Activate"));
        Assert.Equal(new[] { true, false }, GameObject.Find("GamePlay").GetComponent<GamePlayController>().collectItemStatus);
    }

    [Fact]
    public void Completion_PaysCoinsClearsTheLevelAndAsksForARating()
    {
        Launch();
        EnterStoryLevel();
        // Completion mutes the music, plays the complete sound, removes the joystick and every
        // clone, and asks for a rating.
        string screen = Play("hit opponent 100", "wait 5", "show");
        Assert.Contains("CompleteDialog", screen);
        Assert.Contains("RateUsText Text(text=Do you want to rate us?", screen);
        Assert.Contains("Music AudioSource(clip=gamePlayMusic, mute=True", screen);
        Assert.Contains("Sound AudioSource(clip=levelCompleteSound", screen);
        Assert.DoesNotContain("Joystick", screen);
        Assert.DoesNotContain("(Clone)", screen);
        // From the 500 a fresh launch shows, 1000 is written to prefs and read back both on the
        // home screen and after a relaunch.
        Assert.Contains("COINS_IN_HAND=1000", File.ReadAllText(mPrefs));
        Assert.Contains("Coins Text(text=$ 1000,", Play("HUD.showHomeScreen", "wait 0.2", "show"));
        Assert.Contains("Coins Text(text=$ 1000,", Launch());
    }

    [Fact]
    public void LevelExits_RestartHomeAndNextLevel()
    {
        Launch();
        EnterStoryLevel();
        Play("wait 2");
        // Restart reloads scene 1 with the timer back at 300; home and next level both load scene
        // 0, next level also setting isLevelSelectionMenu.
        string screen = Play("HUD.gameRestart", "wait 0.2", "show");
        Assert.Contains("scene 1", screen);
        Assert.Contains("TimerText Text(text=300,", screen);
        Assert.Contains("scene 0", Play("HUD.showHomeScreen", "wait 0.2", "show"));
        EnterStoryLevel();
        Assert.Contains("scene 0", Play("HUD.showNextLevel", "wait 0.2", "show"));
        Assert.True(GameContants.isLevelSelectionMenu);
    }

    [Fact]
    public void HudRateUs_ClosesTheDialogAndOpensTheStoreOnlyWhenAsked()
    {
        Launch();
        EnterStoryLevel();
        // Closing the rating dialog opens nothing, while RateUs opens the store address; prefs are
        // deleted so the second run starts like the first.
        string output = Play("hit opponent 100", "wait 5", "HUD.CloseCurrentDialog RateUsDialog", "show");
        Assert.DoesNotContain("RateUsDialog", output);
        Assert.DoesNotContain("OpenURL", output);

        File.Delete(mPrefs);
        Launch();
        EnterStoryLevel();
        output = Play("hit opponent 100", "wait 5", "HUD.RateUs RateUsDialog", "show");
        Assert.DoesNotContain("RateUsDialog", output);
        Assert.Contains("OpenURL " + GameContants.RateUS, output);
    }

    [Fact]
    public void CameraLock_Toggles()
    {
        Launch();
        EnterStoryLevel();
        // Each call flips lockCamera, first to True, then back to False.
        Assert.Contains("vThirdPersonCamera(lockCamera=True", Play("HUD.ToggleCameraState", "show"));
        Assert.Contains("vThirdPersonCamera(lockCamera=False", Play("HUD.ToggleCameraState", "show"));
    }

    [Fact]
    public void Companion_FollowsThePlayerOnly()
    {
        Launch();
        EnterStoryLevel();
        // A touch naming Guard2 leaves the companion at Stay and the trigger in place; the plain
        // touch switches it to Follow and removes the trigger.
        string screen = Play("touch FriendTrigger Guard2", "show");
        Assert.Contains("v_AICompanion(companionState=Stay", screen);
        Assert.Contains("FriendTrigger", screen);
        screen = Play("touch FriendTrigger", "show");
        Assert.Contains("v_AICompanion(companionState=Follow", screen);
        Assert.DoesNotContain("FriendTrigger", screen);
    }
}
