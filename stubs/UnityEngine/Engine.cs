// Stand-in for Unity's player loop and scene loading, for the host: the scene list in build
// order, frames, message delivery and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action[] scenes;                                   // the host's scene builders
        public static int scene = -1;                                    // the open scene
        public static List<GameObject> objects = new List<GameObject>(); // what the open scene holds
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool quit;
        public static int frameCount;
        internal static double time;                                     // scaled seconds
        internal static List<Object> doomed = new List<Object>(), kept = new List<Object>();
        internal static int load = -1;
        internal static AsyncOperation loading;
        static List<Routine> routines = new List<Routine>();

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double resumeAt; }

        public static void Frame(float pSeconds)
        {
            frameCount++;
            time += pSeconds * Time.timeScale;
            // Start once, before a script's first Update; then Update for the started scripts,
            // the coroutines, the scene load and the deferred Destroy.
            foreach (string message in new[] { "Start", "Update" })
                foreach (GameObject gameObject in objects.ToArray())
                    foreach (Component component in gameObject.mComponents.ToArray())
                        if (component is MonoBehaviour script && script.enabled && !script.mDestroyed && gameObject.activeInHierarchy && script.mStarted == (message == "Update"))
                        {
                            script.mStarted = true;
                            Send(script, message, null);
                        }
            foreach (Routine routine in routines.ToArray())
                if (routine.owner.mDestroyed)
                    routines.Remove(routine);
                else if (frameCount > routine.frame && time + 1e-6 >= routine.resumeAt)
                    Step(routine);
            if (loading != null && loading.allowSceneActivation && frameCount >= loading.frame)
                load = loading.scene;
            if (load >= 0)
                Open();
            foreach (Object gone in doomed.ToArray())
                Object.DestroyImmediate(gone);
            doomed.Clear();
            keysDown.Clear();
        }

        // Every scene object not kept is destroyed, then the host builds the scene.
        static void Open()
        {
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.transform.parent == null && !kept.Contains(gameObject))
                    Object.DestroyImmediate(gameObject);
            scene = load;
            load = -1;
            scenes[scene]();
            if (loading != null)
                loading.isDone = true;
            loading = null;
        }

        public static object Call(object pTarget, MethodInfo pMethod, object[] pArguments)
        {
            try { return pMethod.Invoke(pTarget, pArguments); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); return null; }
        }

        internal static void Send(MonoBehaviour pScript, string pMessage, object pValue)
        {
            MethodInfo method = pScript.GetType().GetMethod(pMessage, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                Call(pScript, method, method.GetParameters().Length == 0 ? null : new[] { pValue });
        }

        // Awake for the scripts of an active object and its children that have not had it yet.
        internal static void Wake(GameObject pObject)
        {
            if (!pObject.activeInHierarchy)
                return;
            foreach (Component component in pObject.mComponents.ToArray())
                if (component is MonoBehaviour script && !script.mAwoken)
                {
                    script.mAwoken = true;
                    Send(script, "Awake", null);
                }
            foreach (Transform child in pObject.transform.mChildren.ToArray())
                Wake(child.gameObject);
        }

        internal static void Run(MonoBehaviour pOwner, IEnumerator pBody)
        {
            Step(new Routine { owner = pOwner, body = pBody });
        }

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds that much scaled time.
        static void Step(Routine pRoutine)
        {
            routines.Remove(pRoutine);
            bool running;
            try { running = pRoutine.body.MoveNext(); }
            catch (Exception e) { Console.WriteLine(e); running = false; }
            if (!running)
                return;
            pRoutine.frame = frameCount;
            pRoutine.resumeAt = time + ((pRoutine.body.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(pRoutine);
        }

        internal static GameObject Copy(GameObject pSource, Transform pParent, Dictionary<Object, Object> pMap)
        {
            GameObject copy = new GameObject(pSource.name) { tag = pSource.tag, mActive = pSource.mActive };
            copy.transform.parent = pParent;
            copy.transform.localPosition = pSource.transform.localPosition;
            pMap[pSource] = copy;
            pMap[pSource.transform] = copy.transform;
            foreach (Component component in pSource.mComponents)
                if (!(component is Transform))
                {
                    Component part = (Component)component.Clone();
                    part.gameObject = copy;
                    if (part is MonoBehaviour script)
                        script.mAwoken = script.mStarted = false;
                    copy.mComponents.Add(part);
                    pMap[component] = part;
                }
            foreach (Transform child in pSource.transform.mChildren)
                Copy(child.gameObject, copy.transform, pMap);
            if (pParent == null)
                foreach (Object part in pMap.Values)
                    if (part is Component && !(part is Transform))
                        Remap(part, pMap);
            return copy;
        }

        // Points the copy's references to objects inside the copied hierarchy at their copies.
        static void Remap(Object pPart, Dictionary<Object, Object> pMap)
        {
            for (Type type = pPart.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(pPart);
                    if (value is Object reference && pMap.TryGetValue(reference, out Object copy))
                        field.SetValue(pPart, copy);
                    else if (value is Object[] array)
                    {
                        array = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if ((object)array[i] != null && pMap.TryGetValue(array[i], out copy))
                                array[i] = copy;
                        field.SetValue(pPart, array);
                    }
                }
        }

        // Takes a prefab out of the open scene: it gets no messages and is not found until instantiated.
        public static GameObject Prefab(GameObject pObject)
        {
            objects.Remove(pObject);
            foreach (Transform child in pObject.transform.mChildren)
                Prefab(child.gameObject);
            return pObject;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is replaced at the end of the frame.
        public static void LoadScene(int pIndex) { Engine.load = pIndex; }

        // The scene replaces the current one a few frames later; then isDone turns true.
        public static AsyncOperation LoadSceneAsync(int pIndex)
        {
            Engine.loading = new AsyncOperation { scene = pIndex, frame = Engine.frameCount + 3 };
            return Engine.loading;
        }
    }
}
