using UnityEngine;
using UnityEngine.AI;
using Invector;
using Invector.CharacterController;

public class MyPlayerController : MonoBehaviour
{
    public int PlayerID = 0;
    private HUD mHUD;
    private vThirdPersonController mController;

    void Start() {
        // Needs an object tagged "PlayerUI" that carries a HUD component.
        mHUD = GameObject.FindGameObjectWithTag("PlayerUI").GetComponent<HUD>();
        mController = this.gameObject.GetComponent<vThirdPersonController>();
        mHUD.SetCurrentPlayer(this.gameObject, PlayerID);
        // Fills the health bar once at spawn, before any damage event has happened.
        mHUD.changePlayerHealth(mController.maxHealth, mController.currentHealth);
    }
    
    /// <summary>
    /// This shouls be called from the unity event list on the Health Controller.
    /// (ApplyDamage to update current health in the health bar)
    /// </summary>
    public void DamageHealthController() {
        mHUD.changePlayerHealth(mController.maxHealth, mController.currentHealth);
    }

    /// <summary>
    /// Notify the game that we are dead
    /// </summary>
    public void DeathController()
    {
        mHUD.PlayerDeathTrigger();
    }
}
