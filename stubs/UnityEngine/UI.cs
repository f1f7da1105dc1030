// Stand-ins for the Unity UI components that src/ calls.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; }
    public class Slider : Behaviour { public float maxValue = 1, value; }
    public class Button : Behaviour { public bool interactable = true; }
}

// Only named in src/'s using lines.
namespace UnityEngine.AI { class NavMesh { } }
