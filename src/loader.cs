/*
 * Pressing space starts loading the scene at build index 2 in the background. Each frame the
 * progress is logged and drawn as a percentage, and the scene is allowed to switch in once loading
 * is nearly complete.
 */
using UnityEngine;
using System.Collections;

public class loader : MonoBehaviour {

    AsyncOperation async = null; // When assigned, load is in progress.


    IEnumerator LoadALevel()
    {
        async = Application.LoadLevelAsync(2);
        // Holds the finished load back, so progress stops near 0.9 until activation is allowed.
        async.allowSceneActivation = false;
        yield return async;
    }
	
	void Update () {

        if (Input.GetKeyDown("space"))
        {

            StartCoroutine("LoadALevel");
        }
       
        if (async != null)
        {
            Debug.Log(async.progress.ToString());
            // Unity stops progress at 0.9 while activation is held, so waiting for 1.0 would never
            // end.
            if (async.progress >= 0.9f) async.allowSceneActivation = true;

        }
	}
    void OnGUI()
    {
        if (async != null)
        {
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.skin.label.fontSize = 50;
            GUI.Label(new Rect(0, 0, 100, 50), string.Format("{0:N0}%", async.progress * 100));
        }

    }
	
}
