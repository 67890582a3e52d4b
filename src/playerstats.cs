using UnityEngine;
using System;
using System.Collections.Generic;

public class playerstats : MonoBehaviour {
// Statistics that the player has made in the game to be displayed when the player
// goes to the garage.
	GUI_garage guigarage;
	public bool car1bought = true;
	public bool car2bought = false;
	public bool car3bought = false;
    public bool facebookshared = false;
    public List<float> leveltimes = new List<float>();
    public List<float> texttimes = new List<float>();

	void Start () {
        // Find the camera for GUI and get GUI_garage script
        guigarage = Camera.main.GetComponent<GUI_garage>();

        // Create the level time array
        for(int i = 0; i < guigarage.LevelCameras.Count; i++){
            // One zero slot per level camera must exist before LoadAllStats assigns by index.
            leveltimes.Add(0);
        }

        // Load the best level times for each level
		LoadAllStats();		
		LoadCars();
		if(PlayerPrefs.GetInt("Facebook")>0){
			facebookshared = true;
		}
		int x = 0;
		// Children of Levels map by order to leveltimes; more children than cameras would index
		// past the list.
		foreach (Transform child in guigarage.Levels.transform)
		{
			// 0 is what GetFloat returns for an unsaved level, so it reads as no time.
			if(leveltimes[x] == 0){
				child.transform.Find("TimeText").GetComponent<TextMesh>().text = "--:--:---";
			}else{
				TimeSpan ts = TimeSpan.FromSeconds (leveltimes[x]);
				// TimeSpan.Minutes drops hours: 3725.5 s shows as 02:05:500.
				string formattedTime = string.Format("{0:00}:{1:00}:{2:000}", ts.Minutes, ts.Seconds, ts.Milliseconds);
				child.transform.Find("TimeText").GetComponent<TextMesh>().text = formattedTime;
			}
			x++;
		}
	}
	void Update () {
		
    
	}

    public void LoadAllStats()
    {
        // Load the best level times for each level
        for(int i = 1; i < guigarage.LevelCameras.Count+1; i++){
            // Keys are zero-padded below 10: i = 3 gives "level03", i = 12 gives "level12".
            if(i<10){ // If it is level 1 - 9 then 0#
                leveltimes[i-1] = PlayerPrefs.GetFloat("level0"+i.ToString());
            }else{ // If level 10 or above
                leveltimes[i-1] = PlayerPrefs.GetFloat("level"+i.ToString());
            }
        }
    }

	public void LoadCars(){
		// Load the cars
		car1bought = true;
		// Any positive stored value unlocks; missing keys read as 0.
		if(PlayerPrefs.GetInt("car02")>0){
			car2bought = true;
		}
		if(PlayerPrefs.GetInt("car03")>0){
			car3bought = true;
		}
	}

    public void DeleteStats()
    {
        // Delete all stats 
        PlayerPrefs.DeleteAll();
    }

    string FormatTime(float time)
    {
        // Convert time as float to a VERY readable string with minutes, seconds and milliseconds
        int intTime = (int)time;
        int minutes = intTime / 60;
        int seconds = intTime % 60;
        // Milliseconds come from the full value: 75.25 gives 75250 % 1000 = 250, so 01:15:250.
        int fraction = (int)(time*1000);
        fraction = fraction % 1000;
        string text = string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, fraction);
        return text;
    }
}
