/*
 * Sets the start flag on the main camera's GUI_ingame when a collider tagged PlayerChassis enters
 * this trigger.
 */
using UnityEngine;

public class CheckStartTrigger : MonoBehaviour {

    public GUI_ingame guiingame;

	// Use this for initialization
	void Start ()
	{
        guiingame = Camera.main.transform.GetComponent<GUI_ingame>();	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "PlayerChassis")
        {
            guiingame.start = true;
        }
    }
}
