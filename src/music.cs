using UnityEngine;

public class music : MonoBehaviour {

	public Settings settings;
	private AudioSource audios;
	public AudioClip titlemusic;
	public AudioClip levelmusic;

    // Awake is called when the script instance is being loaded.
    public void Awake()
    {
        DontDestroyOnLoad(this);

        if (FindObjectsOfType(GetType()).Length > 1)
        {
            // Existing instance of music alive
            // Delete this instance and return
            Destroy(gameObject);
            return;
        }
    }

    void Start () {
		// Settings is looked up once; if none is tagged here, the inspector value stays and null
		// means Update never plays.
		if(GameObject.FindGameObjectWithTag("Settings")){
			// Find the settings gameobject and get the "Settings" script
			settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<Settings>();
		}
		audios = GetComponent<AudioSource>();


	}

	void OnLevelWasLoaded(int level){
	// If it is the first or last levels (title and win screen)
	// Play title music
		if(level == 0){
        	audios.clip = titlemusic;
	    }
        if (level == 22)
        {
            audios.clip = titlemusic;
        }
        // Build indices 0 and 22 use titlemusic; every other index gets levelmusic.
        if (level != 0 && level != 22)
        {
            audios.clip = levelmusic;
        }
    }
		
	void Update () {
		// Unity's bool conversion is also false once the Settings object is destroyed, so playback
		// control stops.
		if(settings){
			// If sound is on and the music isnt playing play music
			if(!audio.isPlaying && settings.musicon){
				audios.Play();
			}
			// If sound is off and the music is still playing, stop music
			if(audio.isPlaying && !settings.musicon){
				audios.Stop();
			}
		}
	}
}
