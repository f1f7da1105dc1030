/*
 * Checks the menus from a fresh launch: music and coin display, mode and character selection, the
 * back key, the hero carousel and its locks, the outside links, the sound toggles and the menu
 * enemies. Without given prefs a launch shows 500 coins; a prefs string passed to Launch sets the
 * starting coins instead.
 */
using System.IO;
using Xunit;

public class MenuTests : Host
{
    [Fact]
    public void Launch_PlaysMenuMusicAndShowsCoinsAndRateUs()
    {
        // Menu music starts unmuted at full volume.
        string screen = Launch();
        Assert.Contains("Music AudioSource(clip=mainMenuMusic, mute=False, volume=1", screen);
        Assert.Contains("Coins Text(text=$ 500,", screen);
        Assert.Contains("RateUsButton", screen);
    }

    [Fact]
    public void Navigation_OpensModeThenCharacterSelection()
    {
        Launch();
        // PlayGame opens mode selection; mode 2 leaves it open, mode 0 replaces it with character
        // selection, and ExistGame returns to mode selection.
        Assert.Contains("  ModeSelection", Play("MainMenus.PlayGame", "show"));
        Assert.Contains("  ModeSelection", Play("MainMenus.ModeSelection 2", "show"));
        string screen = Play("MainMenus.ModeSelection 0", "show");
        Assert.Contains("  CharacterSelection", screen);
        Assert.DoesNotContain("ModeSelection", screen);
        Assert.Contains("  ModeSelection", Play("MainMenus.ExistGame", "show"));
    }

    [Fact]
    public void BackKey_StepsBackFromEachMenuThenQuits()
    {
        Launch();
        Play("MainMenus.PlayGame", "MainMenus.ModeSelection 0", "MainMenus.PlayerSelection false");
        // Escape steps back one menu at a time: opponent to player selection, then mode selection,
        // then the main menu with an interstitial ad, and from there prints only Quit.
        Assert.Contains("PlayerTitle Text(text=Player Selection", Play("key Escape", "wait 0.5", "show"));
        Assert.Contains("  ModeSelection", Play("key Escape", "show"));
        string screen = Play("key Escape", "show");
        Assert.Contains("Interstitial ad 1", screen);
        Assert.Contains("  MainMenu", screen);
        Assert.Equal("Quit\n", Play("key Escape"));
    }

    [Fact]
    public void HeroSelection_ShowsNeighboursAndLocksTheLastHero()
    {
        Launch();
        // Stepping -1 from hero 0 wraps to Hero7, flanked by Hero6 and Hero0; Hero7 is locked
        // below $2,000 with Next disabled.
        string screen = Play("MainMenus.PlayGame", "MainMenus.ModeSelection 0", "MainMenus.NextPreviousCharacter -1", "wait 0.5", "show");
        Assert.Contains("LastCharacter Image(sprite=Hero6,", screen);
        Assert.Contains("CurrentCharacter Image(sprite=Hero7,", screen);
        Assert.Contains("NextCharacter Image(sprite=Hero0,", screen);
        Assert.Contains("LockText Text(text=It'll be available After Getting $ 2,000!", screen);
        Assert.Contains("NextButton Button(interactable=False", screen);
    }

    [Fact]
    public void Carousel_WrapsAtBothEnds()
    {
        Launch();
        Play("MainMenus.PlayGame", "MainMenus.ModeSelection 0");
        // With eight heroes, +7 from Hero0 reaches Hero7 and +1 wraps back to Hero0, which has no
        // lock.
        string screen = Play("MainMenus.NextPreviousCharacter 7", "wait 0.5", "MainMenus.NextPreviousCharacter 1", "wait 0.5", "show");
        Assert.Contains("LastCharacter Image(sprite=Hero7,", screen);
        Assert.Contains("CurrentCharacter Image(sprite=Hero0,", screen);
        Assert.Contains("NextCharacter Image(sprite=Hero1,", screen);
        Assert.Contains("NextButton Button(interactable=True", screen);
        Assert.DoesNotContain("Lock", screen);
    }

    [Fact]
    public void LastHero_OpensAt2000Coins()
    {
        // 1999 coins keep Hero7 locked and 2000 opens it, so the threshold is inclusive.
        foreach (int coins in new[] { 1999, 2000 })
        {
            Launch("COINS_IN_HAND=" + coins);
            string screen = Play("MainMenus.PlayGame", "MainMenus.ModeSelection 0", "MainMenus.NextPreviousCharacter -1", "wait 0.5", "show");
            Assert.Contains("Coins Text(text=$ " + coins, screen);
            Assert.Equal(coins < 2000, screen.Contains("LockText"));
            Assert.Contains("NextButton Button(interactable=" + (coins >= 2000), screen);
        }
    }

    [Fact]
    public void Coins_AreReadOnceARun()
    {
        Launch("COINS_IN_HAND=700");
        // Changing the stored coins mid-run does not reach the display, which still shows the 700
        // read at launch.
        UnityEngine.PlayerPrefs.SetInt("COINS_IN_HAND", 5);
        EnterStoryLevel();
        Play("HUD.showHomeScreen", "wait 0.2");
        Assert.Contains("Coins Text(text=$ 700,", Play("show"));
    }

    [Fact]
    public void OpponentSelection_RefusesTheHeroAsOpponent()
    {
        Launch();
        // Opponent selection opens on Hero2; -2 reaches Hero0, the hero already picked, which is
        // refused with Next disabled.
        string screen = Play("MainMenus.PlayGame", "MainMenus.ModeSelection 0", "MainMenus.PlayerSelection false", "wait 0.5", "show");
        Assert.Contains("PlayerTitle Text(text=Opponent Selection", screen);
        Assert.Contains("CurrentCharacter Image(sprite=Hero2,", screen);
        screen = Play("MainMenus.NextPreviousCharacter -2", "wait 0.5", "show");
        Assert.Contains("CurrentCharacter Image(sprite=Hero0,", screen);
        Assert.Contains("LockText Text(text=You've been selected this hero as a player!", screen);
        Assert.Contains("NextButton Button(interactable=False", screen);
    }

    [Fact]
    public void RateUsMoreGamesPrivacy_OpenTheirAddresses()
    {
        Launch();
        // Each link prints OpenURL with its constant; after rating, the rate-us button is gone and
        // stays gone on relaunch, since the prefs file is kept.
        string output = Play("MainMenus.RateUs", "MainMenus.MoreGames", "MainMenus.PrivacyPolice", "show");
        Assert.Contains("OpenURL " + GameContants.RateUS, output);
        Assert.Contains("OpenURL " + GameContants.MoreGames, output);
        Assert.Contains("OpenURL " + GameContants.PrivacyPolice, output);
        Assert.DoesNotContain("RateUsButton", output);
        Assert.DoesNotContain("RateUsButton", Launch());
    }

    [Fact]
    public void MusicAndSound_SwitchOffAndOn()
    {
        Launch();
        // Switching both off drops menu music to volume 0 while mute stays False; switching back
        // on reports True and gameplay music plays at volume 1.
        string output = Play("SoundManager.ToggleMusicVolum", "SoundManager.ToggleSoundVolum", "SoundManager.isMusicOnOff", "SoundManager.isSoundOnOff", "show");
        Assert.Contains("isMusicOnOff: False", output);
        Assert.Contains("isSoundOnOff: False", output);
        Assert.Contains("Music AudioSource(clip=mainMenuMusic, mute=False, volume=0", output);
        output = Play("SoundManager.ToggleMusicVolum", "SoundManager.ToggleSoundVolum", "SoundManager.isMusicOnOff", "SoundManager.isSoundOnOff");
        Assert.Contains("isMusicOnOff: True", output);
        Assert.Contains("isSoundOnOff: True", output);
        Assert.Contains("Music AudioSource(clip=gamePlayMusic, mute=False, volume=1", EnterStoryLevel());
    }

    [Fact]
    public void MenuEnemies_ShowOneAtATime()
    {
        // Launch shows MenuEnemy0; activating the next replaces it with MenuEnemy1.
        Assert.Contains("MenuEnemy0", Launch());
        string screen = Play("MenuEnemyController.ActivateNextEnemy", "show");
        Assert.Contains("MenuEnemy1", screen);
        Assert.DoesNotContain("MenuEnemy0", screen);
    }
}
