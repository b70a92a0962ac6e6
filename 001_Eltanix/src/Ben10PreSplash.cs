/*
 * Waits two seconds, unloads unused assets, waits for the end of the frame, forces a garbage
 * collection and then loads the scene at build index 1.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

public class Ben10PreSplash : MonoBehaviour {
	private void Start()
    {
        StartCoroutine(CNVideoCoroutine());
    }
		
	public IEnumerator CNVideoCoroutine()
    {        
	    yield return new WaitForSeconds(2f); 
        Resources.UnloadUnusedAssets();
        yield return new WaitForEndOfFrame();
        GC.Collect();
        SceneManager.LoadScene(1);
        yield return null;
    }
}
