/*
 * Starts loading the scene named "Play" asynchronously on Start and logs once the load has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnLoad : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
	    AsyncOperation async = SceneManager.LoadSceneAsync ("Play");
	    yield return async;
		Debug.Log ("Loading complete");
	}
}
