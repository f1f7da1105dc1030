// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only what src/ calls, plus what the host needs to build scenes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;
        public virtual string name { get; set; }

        // A destroyed object equals null, as in Unity.
        static bool Alive(Object pObject) { return (object)pObject != null && !pObject.mDestroyed; }
        public static bool operator ==(Object pA, Object pB) { return Alive(pA) || Alive(pB) ? ReferenceEquals(pA, pB) : true; }
        public static bool operator !=(Object pA, Object pB) { return !(pA == pB); }

        public static void Destroy(Object pObject) { Engine.doomed.Add(pObject); }

        public static void DestroyImmediate(Object pObject)
        {
            if (!Alive(pObject))
                return;
            pObject.mDestroyed = true;
            if (pObject is Component component)
                component.gameObject.mComponents.Remove(component);
            else if (pObject is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.mChildren.ToArray())
                    DestroyImmediate(child.gameObject);
                foreach (Component part in gameObject.mComponents)
                    part.mDestroyed = true;
                gameObject.transform.parent = null;
                Engine.objects.Remove(gameObject);
            }
        }

        public static void DontDestroyOnLoad(Object pObject) { Engine.kept.Add(pObject); }

        // Copies the object with its children and components; references inside the copy point at the copies.
        public static T Instantiate<T>(T pOriginal, Vector3 pPosition, Quaternion pRotation) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject source = pOriginal as GameObject ?? (pOriginal as Component).gameObject;
            GameObject copy = Engine.Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = pPosition;
            Engine.Wake(copy);
            return (T)map[pOriginal];
        }

        internal Object Clone() { return (Object)MemberwiseClone(); }
    }

    public class GameObject : Object
    {
        internal List<Component> mComponents = new List<Component>();
        internal bool mActive = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        // A new object joins the open scene.
        public GameObject(string pName)
        {
            name = pName;
            mComponents.Add(transform = new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy { get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool pActive)
        {
            mActive = pActive;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            mComponents.Add(component);
            Engine.Wake(this);
            return component;
        }

        public Component GetComponent(Type pType) { return mComponents.Find(pType.IsInstanceOfType); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        // Calls the named message on every script of the object.
        public void SendMessage(string pMessage, object pValue = null)
        {
            // In this stub, a message that no script on the object handles is skipped silently.
            // Unity, by default, logs an error when no receiver is found.
            foreach (Component component in mComponents.ToArray())
                if (component is MonoBehaviour script)
                    Engine.Send(script, pMessage, pValue);
        }

        public static GameObject Find(string pName) { return Engine.objects.Find(o => o.name == pName && o.activeInHierarchy); }
        public static GameObject FindGameObjectWithTag(string pTag) { return Engine.objects.Find(o => o.tag == pTag && o.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        /// <summary>
        /// Only the getter is overridden, so setting a component's name here changes the inherited
        /// property and not its object's name, unlike Unity.
        /// </summary>
        public override string name { get { return gameObject.name; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>() where T : Component
        {
            T found = null;
            for (Transform level = transform; level != null && found == null; level = level.parent)
                found = level.GetComponent<T>();
            return found;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted;

        /// <summary>
        /// This stub starts the coroutine even on an inactive object, whereas Unity refuses with an
        /// error.
        /// </summary>
        public void StartCoroutine(IEnumerator pRoutine) { Engine.Run(this, pRoutine); }
    }

    public class Transform : Component
    {
        internal List<Transform> mChildren = new List<Transform>();
        Transform mParent;
        public Vector3 localPosition;

        public Transform parent
        {
            get { return mParent; }
            // This stub leaves localPosition unchanged, whereas Unity by default keeps the world
            // position and recomputes the local one.
            set
            {
                mParent?.mChildren.Remove(this);
                mParent = value;
                value?.mChildren.Add(this);
            }
        }

        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int pIndex) { return mChildren[pIndex]; }
    }
}
