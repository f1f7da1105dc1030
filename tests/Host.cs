using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example host as a player would. Each launch is a fresh start: every static of the
// stand-ins, the scripts and the host back to its first value, PlayerPrefs in the test's own file.
public abstract class Host
{
    protected string mPrefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    StringWriter mOutput;

    protected string Launch(string pPrefs = null)
    {
        if (pPrefs != null)
            File.WriteAllText(mPrefs, pPrefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", mPrefs);
        foreach (Type type in new[] { typeof(Engine), typeof(HUD), typeof(Program) }.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters))
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                field.SetValue(null, null);
            if (type.TypeInitializer != null)
            {
                // Runs the static initializers again, which TypeInitializer.Invoke no longer does.
                DynamicMethod initializer = new DynamicMethod("Initialize", null, Type.EmptyTypes, type.Module, true);
                ILGenerator code = initializer.GetILGenerator();
                code.Emit(OpCodes.Call, type.TypeInitializer);
                code.Emit(OpCodes.Ret);
                initializer.Invoke(null, null);
            }
        }
        Console.SetOut(mOutput = new StringWriter());
        Program.Start();
        return Play("show");
    }

    // Runs the commands; returns what they printed.
    protected string Play(params string[] pCommands)
    {
        int start = mOutput.GetStringBuilder().Length;
        foreach (string command in pCommands)
            Program.Command(command);
        return mOutput.ToString().Substring(start);
    }

    // From the main menu into a story level, hero 0 against opponent 2, its HUD started.
    protected string EnterStoryLevel()
    {
        return Play("MainMenus.PlayGame", "MainMenus.ModeSelection 0", "MainMenus.PlayerSelection false", "wait 0.5", "MainMenus.PlayerSelection false", "wait 0.2", "show");
    }
}
