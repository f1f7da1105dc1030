// The example host: plays Unity's part for the scripts in src/. It builds the scenes in code,
// runs frames and passes a player's clicks and keys, and the asset's events, to the scripts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Invector;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const float Step = 0.02f; // real seconds a frame

    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Command(line);
    }

    // Registers the scenes in build order and opens scene 0.
    public static void Start()
    {
        Engine.scenes = new Action[] { Scenes.BuildMainMenu, Scenes.BuildDungeonMode, Scenes.BuildLoading };
        SceneManager.LoadScene((int)GameContants.SceneNames.MainMenu);
        Engine.Frame(Step);
        Engine.Frame(Step);
    }

    // Runs one command, then at least one frame.
    public static void Command(string pLine)
    {
        string[] words = pLine.Split(' ');
        switch (words[0])
        {
            case "key":
                Engine.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                for (int frame = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step); frame > 1; frame--)
                    Engine.Frame(Step);
                break;
            case "show":
                Show();
                break;
            case "hit":
                Hit(words[1] == "player" ? Hud().mPlayer : Hud().mOpponent, float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "kill":
                Kill(GameObject.Find(words[1]));
                break;
            case "touch":
                GameObject other = words.Length > 2 ? GameObject.Find(words[2]) : GameObject.FindGameObjectWithTag("Player");
                GameObject touched = GameObject.Find(words[1]);
                touched.SendMessage("OnCollisionEnter", new Collision { transform = other.transform });
                touched.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
                break;
            default:
                Click(words[0].Split('.'), words.Length > 1 ? words[1] : null);
                break;
        }
        Engine.Frame(Step);
    }

    static HUD Hud() { return GameObject.FindGameObjectWithTag("PlayerUI").GetComponent<HUD>(); }

    // What the asset's health controller does on damage: the events after the loss of health.
    static void Hit(GameObject pFighter, float pDamage)
    {
        vHealthController health = pFighter.GetComponent<vHealthController>();
        health.currentHealth -= pDamage;
        pFighter.SendMessage("DamageHealthController");
        if (health.currentHealth <= 0)
            pFighter.SendMessage("DeathController");
    }

    // A guard's death, as the scene's death event list wires it: the guards named by an item index drop it.
    static void Kill(GameObject pGuard)
    {
        GamePlayController game = pGuard.transform.GetComponentInParent<GamePlayController>();
        game.EnemyDied();
        if (int.TryParse(pGuard.name, out _))
            game.DropItem(pGuard.transform);
        UnityEngine.Object.Destroy(pGuard);
    }

    // A button's OnClick: the public method of the open scene's component of that type.
    static void Click(string[] pName, string pArgument)
    {
        Type type = typeof(GameContants).Assembly.GetType(pName[0]);
        Component target = Engine.objects.Select(o => o.GetComponent(type)).First(c => c != null);
        MethodInfo method = type.GetMethod(pName[1]);
        object[] arguments = method.GetParameters().Select(p => p.ParameterType == typeof(GameObject) ? Engine.objects.Find(o => o.name == pArgument) : Convert.ChangeType(pArgument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        object result = Engine.Call(target, method, arguments);
        if (method.ReturnType != typeof(void))
            Console.WriteLine(pName[1] + ": " + result);
    }

    // Prints the screen: each active object with what it shows, and each audio source.
    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null).ToArray())
            Show(root.transform, "");
    }

    static void Show(Transform pShown, string pIndent)
    {
        if (!pShown.gameObject.activeSelf)
            return;
        string line = pIndent + pShown.name;
        foreach (Type type in new[] { typeof(UnityEngine.UI.Text), typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Slider), typeof(UnityEngine.UI.Button), typeof(AudioSource), typeof(Collider), typeof(vHealthController), typeof(v_AICompanion), typeof(vThirdPersonCamera) })
        {
            Component part = pShown.gameObject.GetComponent(type);
            if (part != null)
                line += " " + type.Name + "(" + string.Join(", ", type.GetFields().Select(f => f.Name + "=" + Value(f.GetValue(part)))) + ")";
        }
        Console.WriteLine(line);
        for (int child = 0; child < pShown.childCount; child++)
            Show(pShown.GetChild(child), pIndent + "  ");
    }

    static string Value(object pValue)
    {
        return pValue is UnityEngine.Object asset ? asset.name : Convert.ToString(pValue, CultureInfo.InvariantCulture);
    }
}
