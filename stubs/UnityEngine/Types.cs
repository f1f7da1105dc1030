// Stand-ins for the rest of UnityEngine that src/ calls: values, time, input, preferences, the
// application, physics messages, animation, audio and the camera. Art and sound are blank
// named placeholders; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float pX, float pY, float pZ) { x = pX; y = pY; z = pZ; }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity;
        public static Quaternion Euler(Vector3 pAngles) { return new Quaternion { eulerAngles = pAngles }; }
    }

    public static class Random
    {
        static System.Random mRandom = new System.Random();
        // pMax is excluded.
        public static int Range(int pMin, int pMax) { return mRandom.Next(pMin, pMax); }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    // Waits that many seconds of scaled time; one instance may be yielded again and again.
    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float pSeconds) { seconds = pSeconds; }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public bool isDone;
        internal int scene, frame;
    }

    // Kept in the file that PLAYERPREFS_FILE names, else in the user's local data folder.
    public static class PlayerPrefs
    {
        static string mPath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DungeonGame", "PlayerPrefs.txt");
        static Dictionary<string, int> mPrefs = File.Exists(mPath) ? File.ReadAllLines(mPath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

        public static int GetInt(string pKey, int pDefault) { return mPrefs.TryGetValue(pKey, out int value) ? value : pDefault; }
        public static void SetInt(string pKey, int pValue) { mPrefs[pKey] = pValue; }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(mPath)));
            File.WriteAllLines(mPath, mPrefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static void OpenURL(string pURL) { Console.WriteLine("OpenURL " + pURL); }
        // Ends the host's run.
        public static void Quit() { Console.WriteLine("Quit"); Engine.quit = true; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode pKey) { return Engine.keysDown.Contains(pKey); }
    }

    public static class Debug
    {
        public static void Log(object pMessage) { Console.WriteLine(pMessage); }
    }

    public class SerializeField : Attribute { }

    public class Collider : Behaviour { }

    public class Collision
    {
        public Transform transform;
    }

    public class Animation : Behaviour
    {
        public void CrossFade(string pAnimation) { Console.WriteLine(name + " plays " + pAnimation); }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1, pitch = 1;
        public void Play() { }
    }

    public class Camera : Behaviour
    {
        // The active camera tagged "MainCamera".
        public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
    }
}
