/*
 * Marks the run as failed on the main camera's GUI_ingame when a collider tagged PlayerChassis
 * leaves this trigger volume, and logs the exit.
 */
using UnityEngine;

public class CheckLevelLimit : MonoBehaviour {

    public GUI_ingame guiingame;

	// Use this for initialization
	void Start ()
	{
        guiingame = Camera.main.transform.GetComponent<GUI_ingame>();	
	}
	
    void OnTriggerExit(Collider col)
    {
        if (col.transform.tag == "PlayerChassis")
        {
            Debug.Log("Player left ...");

            guiingame.failed = true;

        }
    }
}
