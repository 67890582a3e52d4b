/*
 * Draws the title screen with immediate-mode GUI and starts an asynchronous load of the garage
 * scene when the play button is pressed. Start scales the title and button rectangles from a
 * 2048-pixel-wide design to the current screen width. Once LoadALevel has set async, OnGUI stops
 * drawing the title and shows a black loading screen with the load progress as a percentage. Ads
 * are initialized only when neither car02 nor car03 holds a value of at least 1 in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class GUI_titlescreen : MonoBehaviour
{

    AsyncOperation async = null;
    public Texture2D loadingscreen;
    public Texture2D blackbg;
    public Texture2D title;
    public Texture2D playbutton;
    public GUIStyle playbuttonstyle;

    /// <summary>
    /// Screen width divided by the 2048 design width; for example, a 1024-wide screen gives 0.5,
    /// which halves every texture size.
    /// </summary>
    float ratiox;

    float floatborder;

    Rect titleRect;
    Rect playbuttonRect;

    public AudioClip clicksound;

    string gameId = "YOUR_UNITY_ADS_GAME_ID";
    public float playButtonSize = 1;


    float native_width = 2048;

    public float titleelementsize=1;
    public float guielementsize=1;
    public float guifloatborder=5;

    IEnumerator LoadALevel()
    {
        async = Application.LoadLevelAsync("garage");
        async.allowSceneActivation = true;

        yield return null;
    }

    void Awake()
    {

    }

    void Start()
    {
        if (PlayerPrefs.GetInt("car02")<1 && PlayerPrefs.GetInt("car03")<1)
        {
            UnityEngine.Advertisements.Advertisement.Initialize (gameId, true);
        }

        ratiox = Screen.width/native_width;

        floatborder = Screen.width * guifloatborder/native_width;


        // Centred horizontally, placed floatborder from the top, and scaled by ratiox times
        // titleelementsize.
        titleRect = new Rect (Screen.width/2-title.width*ratiox/2*titleelementsize, floatborder, title.width * ratiox*titleelementsize, title.height * ratiox*titleelementsize);

        // Anchored to the bottom-right corner and inset by floatborder on both axes.
        playbuttonRect = new Rect (Screen.width - playbutton.width * ratiox*guielementsize*playButtonSize - floatborder, 
                                 Screen.height - playbutton.height * ratiox*guielementsize*playButtonSize - floatborder, 
                                 playbutton.width * ratiox*guielementsize*playButtonSize, playbutton.height * ratiox*guielementsize*playButtonSize);
    }

    void Update()
    {
    }

    void OnGUI()
    {
        if (async != null)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackbg);
            GUI.DrawTexture(new Rect(Screen.width / 2 - loadingscreen.width * ratiox / 2,
                                     Screen.height / 2 - loadingscreen.height * ratiox / 2,
                                     loadingscreen.width * ratiox,
                                     loadingscreen.height * ratiox), loadingscreen);

            GUI.skin.label.alignment = TextAnchor.MiddleCenter;

            GUI.skin.label.fontSize = 30;

            // progress runs from 0 to 1, so a value of 0.45 shows as 45%.
            GUI.Label(new Rect(0, Screen.height / 2, Screen.width, Screen.height / 2), string.Format("{0:N0}%", async.progress * 100));


        }
        else
        {
			GUI.DrawTexture(titleRect, title);
			if(GUI.Button(playbuttonRect,new GUIContent("", "Play"),playbuttonstyle))
			{
				StartCoroutine("LoadALevel");
			}
			if (GUI.changed)
			{
				audio.PlayOneShot(clicksound);
			}
        }
    }
}
