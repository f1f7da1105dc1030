// Stand-in for the Invector third-person controller asset: the members src/ calls. The asset's
// health controllers call the scripts' DamageHealthController / DeathController; here the
// example host does that part.
using UnityEngine;

namespace Invector
{
    // Health, as the asset's health controller holds it.
    public class vHealthController : MonoBehaviour
    {
        public float maxHealth, currentHealth;
    }

    public class v_AIController : vHealthController
    {
        public Collider sphereSensor;
    }

    public class v_AICompanion : MonoBehaviour
    {
        public enum CompanionState { Stay, Follow }
        public CompanionState companionState;
    }
}

namespace Invector.CharacterController
{
    public class vThirdPersonController : Invector.vHealthController { }
}

public class vThirdPersonCamera : MonoBehaviour
{
    public bool lockCamera;
}
