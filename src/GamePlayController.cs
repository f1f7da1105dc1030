/*
 * Decides when a level is won by combining an enemy-death count with the collection state of the
 * level's items, then asks the HUD to show the completion dialog. Enemies report through EnemyDied
 * and DropItem, and spawned items report back through PickItem. The kill target comes from
 * GameContants.Enemy_Death_Required_Counter for the current level.
 */
using UnityEngine;

public class GamePlayController : MonoBehaviour {

    public bool isItemExistInLevel;
    public GameObject[] items;

    // private attributes 
    private HUD mHUDController;

    public int enemyDiedCounter = 0;
    /// <summary>
    /// Holds one flag per entry in items and is created in Start only when isItemExistInLevel is
    /// set; item IDs index this array.
    /// </summary>
    public bool[] collectItemStatus;

	// Use this for initialization
	void Start () {

        // The scene must contain an object tagged PlayerUI that carries the HUD.
        mHUDController = GameObject.FindGameObjectWithTag("PlayerUI").GetComponent<HUD>();

        if (isItemExistInLevel)
        {
            collectItemStatus = new bool[items.Length];
        }

	}

   public void EnemyDied()
   {

       enemyDiedCounter++;

       if(isItemExistInLevel)
       {
               // Kills count toward completion only after every item is collected; a non-positive
               // requirement completes on the next death once all items are done.
               bool tempLevelState = true;
               for (int itemIterator = 0; itemIterator < collectItemStatus.Length; itemIterator++)
               {
                   if (!collectItemStatus[itemIterator])
                   {
                       tempLevelState = false;
                       break;
                   }
               }

               if (tempLevelState)
               {
                   if (GameContants.Enemy_Death_Required_Counter[GameContants.currentLevel] > 0)
                   {
                       // Example: level 1 needs 6, so the sixth call requests completion. Later
                       // calls repeat the request, which HUD ignores once the level is over.
                       if (enemyDiedCounter >= GameContants.Enemy_Death_Required_Counter[GameContants.currentLevel])
                       {
                           mHUDController.showLevelCompleteDialogWithDelay(1);
                       }
                   }
                   else {
                       mHUDController.showLevelCompleteDialogWithDelay(1);
                   }
               }
      
       }else
       {
           if (GameContants.Enemy_Death_Required_Counter[GameContants.currentLevel] > 0)
           {
               if (enemyDiedCounter >= GameContants.Enemy_Death_Required_Counter[GameContants.currentLevel])
               {
                   mHUDController.showLevelCompleteDialogWithDelay(1);
               }
           }
       }

   }

   public void DropItem(Transform pEnemy)
   {
       SoundManager.Instance.PlaySound(4);
      // The enemy's name is parsed as an index into items, so it must be a number. Random.Range
      // with ints excludes the maximum, so the drop lands 2 or 3 units away on x and z.
      GameObject newItem = Instantiate(items[int.Parse(pEnemy.name)],new Vector3(pEnemy.localPosition.x+Random.Range(2,4),pEnemy.localPosition.y+0.25f,pEnemy.localPosition.z+Random.Range(2,4)),Quaternion.identity);
      // Parenting the item under this object lets its ItemController find this controller through
      // GetComponentInParent.
      newItem.transform.parent = transform;
   }

   public void PickItem(int itemID)
   {
       SoundManager.Instance.PlaySound(3);
       collectItemStatus[itemID] = true;

       bool tempLevelState = true;
       for (int itemIterator = 0; itemIterator < collectItemStatus.Length; itemIterator++)
       {
           if (!collectItemStatus[itemIterator])
           {
               tempLevelState = false;
               break;
           }
       }

       // Mirrors EnemyDied: collecting the last item completes the level if the kill target is
       // already met or not set.
       if (tempLevelState)
       {
           if (GameContants.Enemy_Death_Required_Counter[GameContants.currentLevel] > 0)
           {
               if (enemyDiedCounter >= GameContants.Enemy_Death_Required_Counter[GameContants.currentLevel])
               {
                   mHUDController.showLevelCompleteDialogWithDelay(1);
               }
           }
           else {
               mHUDController.showLevelCompleteDialogWithDelay(1);
           }
       }
   }
}
