/*
 * Activates one car model when the scene loads, using the index from a Settings object tagged
 * Settings if one exists, otherwise the activecar field.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarSetup : MonoBehaviour {



    public int activecar;

    public List<GameObject> CarModels=new List<GameObject>();

    Settings settings;

	void Awake ()
	{
        if (GameObject.FindGameObjectWithTag("Settings"))
        {
            settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<Settings>();
        }
        
        // Only the chosen entry is switched on; the other models keep their scene state, and the
        // index must be within CarModels.
        if (settings)
		{
			CarModels[settings.currentcar].SetActive(true);
		}
		else
		{
            CarModels[activecar].SetActive(true);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
