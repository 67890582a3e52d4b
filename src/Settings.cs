/*
 * Holds game choices, such as the selected level, car and control and the sound, music and shadow
 * toggles, in one object that persists across scenes. After each scene load it looks up the light
 * named Directional light, and every frame it sets that light's shadows to soft or none from
 * shadowon.
 */
using UnityEngine;

public class Settings : MonoBehaviour {
	private Light mainlight;
    public int currentlevel;
    public int currentcar;
	public int currentcontrol;

    public bool levelmenu;
    public bool carmenu;
    public bool controlmenu;

    public bool soundon=true;
    public bool shadowon=true;
    public bool musicon=true;


    public void Awake()
    { DontDestroyOnLoad (this);
        if (FindObjectsOfType (GetType ()).Length>1) {
        
                Destroy(gameObject);
            
        }

    }

	void Start () {
		Screen.SetResolution (Screen.width, Screen.height,true);
		if (GameObject.Find ("Directional light"))
			mainlight = GameObject.Find ("Directional light").GetComponent<Light> ();
	}
	void OnLevelWasLoaded (int level)
	{
		if (GameObject.Find ("Directional light"))
			mainlight = GameObject.Find ("Directional light").GetComponent<Light> ();
	}
	// Update is called once per frame
	void Update () {
		if (mainlight) {
			if (shadowon)
			{
				mainlight.shadows=LightShadows.Soft;
			}
			else
			{
				mainlight.shadows=LightShadows.None;
			}
		
		}
	}
}
