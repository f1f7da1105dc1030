/*
 * Links an enemy's AI controller to the HUD found on the object tagged PlayerUI. At start it
 * registers itself with the HUD as the current opponent under its ID and sends its starting
 * health. Later damage and death calls forward the current health or the death trigger to that
 * HUD, so they rely on Start having run first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using Invector;
using Invector.CharacterController;

public class MyEnemyController : MonoBehaviour {
    public int EnemyID = 0;
    private HUD mHUD;
    private v_AIController mController;

    void Start () {
        mController = this.gameObject.GetComponent<v_AIController>();
        StartCoroutine(ActivateTheEnemy()); // Activate the enemy AI after 1 sec
        mHUD = GameObject.FindGameObjectWithTag("PlayerUI").GetComponent<HUD>();
        mHUD.SetCurrentOpponent(this.gameObject, EnemyID);
        mHUD.changeOpponentHealth(mController.maxHealth, mController.currentHealth);
    }

    IEnumerator ActivateTheEnemy()
    {
        // This runs inside Start, before the first yield, so the sensor is already off when Start
        // returns.
        mController.sphereSensor.enabled = false;
        yield return new WaitForSeconds(1f);
        mController.sphereSensor.enabled = true;
    }

    /// <summary>
    /// Used for damage health on the opponent
    /// </summary>
    public void DamageHealthController()
    {
        mHUD.changeOpponentHealth(mController.maxHealth, mController.currentHealth);
    }

    /// <summary>
    /// Enables the death oppent logic
    /// </summary>
    public void DeathController()
    {
        mHUD.OpponentDeathTrigger();
    }
}
