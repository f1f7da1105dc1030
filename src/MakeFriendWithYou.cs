/*
 * When the player enters this trigger, the assigned companion switches to following, and the
 * trigger destroys itself so this happens only once.
 */
using UnityEngine;
using Invector;

public class MakeFriendWithYou : MonoBehaviour {

   public v_AICompanion companion;

    void OnTriggerEnter(Collider other) {

        if (other.tag == "Player") { 
                companion.companionState = v_AICompanion.CompanionState.Follow;
                Destroy(gameObject);
        }
    }
}
