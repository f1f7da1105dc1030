/*
 * Shows menu enemies one at a time: each call to ActivateNextEnemy enables the next entry and
 * hides the previous one. The index starts at -1, so the first call, made from Start, shows entry
 * 0.
 */
using UnityEngine;

public class MenuEnemyController : MonoBehaviour {

    public Transform menuPlayer;
    public GameObject[] enemies;
    private int currentIndex = -1;
	// Use this for initialization
	void Start () {
        ActivateNextEnemy();
	}

    public void ActivateNextEnemy() {
        currentIndex++;
        enemies[currentIndex].SetActive(true);

        if (currentIndex > 0)
        {
            enemies[currentIndex - 1].SetActive(false);
        }
    }
}
