// The scenes, built in code as their scene files would build them: objects, components and
// inspector fields, inactive panels inactive. Art and sound are blank named placeholders.
using System.Linq;
using System.Reflection;
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The GameObject constructor already adds the object to the open scene, so everything made
    /// here is part of the scene being built. The parent is set before SetActive because SetActive
    /// calls Engine.Wake, which checks activeInHierarchy: an active child under an inactive panel
    /// is therefore not woken yet.
    /// </summary>
    static GameObject Make(string pName, GameObject pParent = null, bool pActive = true)
    {
        GameObject made = new GameObject(pName);
        if (pParent != null)
            made.transform.parent = pParent.transform;
        made.SetActive(pActive);
        return made;
    }

    /// <summary>
    /// The component is added only after the object is parented and its active flag is set. As a
    /// result, AddComponent's Wake sends Awake at once only if the object is active in the
    /// hierarchy. Scripts under inactive panels get Awake only when a later SetActive makes them
    /// active.
    /// </summary>
    static T Add<T>(string pName, GameObject pParent = null, bool pActive = true) where T : Component
    {
        return Make(pName, pParent, pActive).AddComponent<T>();
    }

    static Text Label(string pName, GameObject pParent, string pText = "")
    {
        Text label = Add<Text>(pName, pParent);
        label.text = pText;
        return label;
    }

    /// <summary>
    /// There is one blank placeholder per character, named by prefix and index. Sprites("Hero")
    /// gives Hero0, Hero1 and so on, up to GameContants.Total_Characteres entries.
    /// </summary>
    static Sprite[] Sprites(string pName)
    {
        return Enumerable.Range(0, GameContants.Total_Characteres).Select(i => new Sprite { name = pName + i }).ToArray();
    }

    /// <summary>
    /// This is scene 0 of Program.Start's list. Each script's Awake runs inside its AddComponent,
    /// before later objects exist, so SoundManager's Awake runs while Menus is not yet built. Start
    /// and Update come on later frames, in the order of Engine.objects, which is this creation
    /// order.
    /// </summary>
    public static void BuildMainMenu()
    {
        SoundManager sound = Add<SoundManager>("SoundManager");
        sound.musicAudioSource = Add<AudioSource>("Music", sound.gameObject);
        sound.soundAudioSource = Add<AudioSource>("Sound", sound.gameObject);
        // Each public AudioClip field gets a placeholder named after the field, so Show prints a
        // source's clip by that field name.
        foreach (FieldInfo clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip { name = clip.Name });

        MainMenus menus = Add<MainMenus>("Menus");
        GameObject canvas = menus.gameObject;
        menus.mainMenu = Make("MainMenu", canvas);
        menus.rateUsBtn = Add<Button>("RateUsButton", menus.mainMenu).gameObject;
        menus.modeSelection = Make("ModeSelection", canvas, false);
        menus.characterSelectionMenu = Make("CharacterSelection", canvas, false);
        menus.playerTitle = Label("PlayerTitle", menus.characterSelectionMenu, "Player Selection");
        menus.charSelTitleTxt = Label("CharSelTitle", menus.characterSelectionMenu, "Choose your hero");
        GameObject carousel = Make("Carousel", menus.characterSelectionMenu);
        menus.heroCharacters = Sprites("Hero");
        menus.lastCharacter = Add<Image>("LastCharacter", carousel);
        menus.currentCharacter = Add<Image>("CurrentCharacter", carousel);
        menus.nextCharacter = Add<Image>("NextCharacter", carousel);
        // The carousel starts at index 0 and wraps: the last image shows the final sprite and the
        // next image shows index 1. This needs at least two characters.
        menus.lastCharacter.sprite = menus.heroCharacters[GameContants.Total_Characteres - 1];
        menus.currentCharacter.sprite = menus.heroCharacters[0];
        menus.nextCharacter.sprite = menus.heroCharacters[1];
        // Lock starts inactive, so its LockText is neither printed by Show nor returned by
        // GameObject.Find until Lock is activated.
        Label("LockText", Make("Lock", menus.currentCharacter.gameObject, false));
        menus.nextBtn = Add<Button>("NextButton", menus.characterSelectionMenu);
        menus.coinsInHandTxt = Label("Coins", canvas);
        menus.data3D = Make("Data3D");
        Make("Stage", menus.data3D);
        Make("Lights", menus.data3D);
        Make("Props", menus.data3D);

        MenuEnemyController enemies = Add<MenuEnemyController>("MenuEnemies");
        enemies.menuPlayer = Make("MenuPlayer", enemies.gameObject).transform;
        enemies.enemies = Enumerable.Range(0, 3).Select(i => Make("MenuEnemy" + i, enemies.gameObject, false)).ToArray();
    }

    /// <summary>
    /// This is scene 1. The PlayerUI tag is what Program.Hud finds with FindGameObjectWithTag.
    /// </summary>
    public static void BuildDungeonMode()
    {
        HUD hud = Add<HUD>("PlayerUI");
        GameObject ui = hud.gameObject;
        ui.tag = "PlayerUI";
        hud.dialogPanel = Make("DialogPanel", ui, false);
        hud.levelObjectiveDialog = Make("ObjectiveDialog", hud.dialogPanel, false);
        hud.objectiveTxt = Label("ObjectiveText", hud.levelObjectiveDialog);
        hud.levelPausedDialog = Make("PausedDialog", hud.dialogPanel, false);
        hud.levelFailedDialog = Make("FailedDialog", hud.dialogPanel, false);
        hud.levelFailTitleTxt = Label("FailTitle", hud.levelFailedDialog);
        hud.levelCompleteDialog = Make("CompleteDialog", hud.dialogPanel, false);
        hud.rateUSDialog = Make("RateUsDialog", hud.dialogPanel, false);
        hud.rateUsTxt = Label("RateUsText", hud.rateUSDialog);
        hud.timmerTxt = Label("TimerText", Make("TimerPanel", ui), "300");
        hud.userControls = new[] { Make("Joystick", ui), Make("AttackButton", ui), Make("PauseButton", ui) };
        hud.playerSlider = Add<Slider>("PlayerHealth", ui);
        hud.opponentSlider = Add<Slider>("OpponentHealth", ui);
        hud.playerImages = Sprites("Portrait");
        hud.player = Add<Image>("PlayerPortrait", ui);
        hud.opponent = Add<Image>("OpponentPortrait", ui);

        // LevelLoader shares the PlayerUI object with HUD. Its Awake runs here, before the prefabs
        // below are stored. Its players and opponent arrays must already be long enough for
        // GameContants.Total_Characteres entries, because they are indexed without being created
        // here.
        LevelLoader loader = ui.AddComponent<LevelLoader>();
        loader.currentPlayerPosition = new Vector3(0, 0, 0);
        loader.opponentPlayerPosition = new Vector3(10, 0, 10);
        for (int i = 0; i < GameContants.Total_Characteres; i++)
        {
            // The Player tag and the Collider let Program's touch command find the hero as the
            // default other party and pass its Collider to OnTriggerEnter.
            MyPlayerController hero = Add<MyPlayerController>("Hero" + i);
            hero.PlayerID = i;
            hero.gameObject.tag = "Player";
            hero.gameObject.AddComponent<Collider>();
            vThirdPersonController body = hero.gameObject.AddComponent<vThirdPersonController>();
            // Program's hit command subtracts from currentHealth and sends DeathController once it
            // reaches 0 or less.
            body.maxHealth = body.currentHealth = 100;
            // Engine.Prefab takes the hero out of the scene, so it gets no frames and no Find. It
            // has already had Awake as an active object. Instantiate resets that flag on copies,
            // so each clone gets its own Awake.
            loader.players[i] = Engine.Prefab(hero.gameObject).transform;

            MyEnemyController enemy = Add<MyEnemyController>("Opponent" + i);
            enemy.EnemyID = i;
            v_AIController ai = enemy.gameObject.AddComponent<v_AIController>();
            ai.maxHealth = ai.currentHealth = 100;
            // Remap points a clone's sphereSensor at the clone's own SphereSensor child, not at
            // this prefab's.
            ai.sphereSensor = Add<Collider>("SphereSensor", enemy.gameObject);
            loader.opponent[i] = Engine.Prefab(enemy.gameObject).transform;
        }

        GamePlayController game = Add<GamePlayController>("GamePlay");
        game.isItemExistInLevel = true;
        game.items = new GameObject[2];
        for (int i = 0; i < game.items.Length; i++)
        {
            ItemController item = Add<ItemController>("Item" + i);
            item.itemID = i;
            item.gameObject.AddComponent<Animation>();
            // The effect child starts inactive; in a copy it is woken only when activated.
            Make("CollectEffect", item.gameObject, false);
            game.items[i] = Engine.Prefab(item.gameObject);
        }
        // Guards "0" and "1" drop the item their name indexes.
        string[] guards = { "0", "1", "Guard2", "Guard3", "Guard4" };
        for (int i = 0; i < guards.Length; i++)
        {
            // Guards are children of GamePlay, so Program's kill command climbs from a guard with
            // GetComponentInParent to the GamePlayController.
            GameObject guard = Make(guards[i], game.gameObject);
            guard.AddComponent<Collider>();
            // Guards stand 5 apart along x at z 20. For example, i = 2 gives (30, 0, 20).
            guard.transform.localPosition = new Vector3(20 + 5 * i, 0, 20);
        }

        MakeFriendWithYou trigger = Add<MakeFriendWithYou>("FriendTrigger");
        trigger.companion = Add<v_AICompanion>("Companion");

        // The MainCamera tag is what Camera.main looks up.
        GameObject camera = Make("MainCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<vThirdPersonCamera>();
        // The object is named as Instantiate names copies, so a GameObject.Find for that clone
        // name finds this object in the scene.
        Add<Image>("lockOnSprite(Clone)");
    }

    /// <summary>
    /// This is scene 2: a single object with a label.
    /// </summary>
    public static void BuildLoading()
    {
        Loading loading = Add<Loading>("Loading");
        loading.mStart = Label("LoadingLabel", loading.gameObject, "Loading...");
    }
}
