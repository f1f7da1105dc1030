/*
 * Loads the scene whose build index is in GameContants.currentScene asynchronously, toggling the
 * mStart text on and off each frame until loading finishes. Callers set currentScene before
 * loading this scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

    public Text mStart;
    private int count = 0;

	// Use this for initialization
	void Start () {

        AdsManager.Instance.showInterstitialAdsInCounter();
       StartCoroutine(LevelCoroutine(GameContants.currentScene));
	}


    IEnumerator LevelCoroutine(int levelName)
    {
           AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
            async.allowSceneActivation = true;  
                  
                    while (!async.isDone)
                    {
                        mStart.enabled = !mStart.enabled;
                        yield return null;
                    }   
    }
}
