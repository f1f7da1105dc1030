/*
 * Turns a pickup into a collected item when the player touches it. It reveals its first child,
 * reports itemID to the GamePlayController above it, plays Activate and destroys itself two
 * seconds later; isItemCollected stops repeat collisions from reporting twice.
 */
using UnityEngine;
using System.Collections;

public class ItemController : MonoBehaviour {

    public int itemID;
    private bool isItemCollected;
   void OnCollisionEnter(Collision col) {

       Debug.Log(col.transform.tag+":"+col.transform.name);

       if (col.transform.tag == "Player" && !isItemCollected)
       {
           transform.GetChild(0).gameObject.SetActive(true);
           isItemCollected = true;
           GetComponentInParent<GamePlayController>().PickItem(itemID);
           GetComponent<Animation>().CrossFade("Activate");
           StartCoroutine(DestoryCurrentItem());
       }
   }

    IEnumerator DestoryCurrentItem() {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
