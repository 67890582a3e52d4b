/*
 * Drives the garage menu scene: an immediate-mode GUI plus a camera that glides between preset
 * viewpoints for choosing a level, a car and a control scheme, with ads and car purchases mixed
 * in. Awake gathers the viewpoint cameras and the shared Settings objects, and Start lays out
 * every button rectangle from the screen width and reads the saved selections. Update moves
 * Camera.main toward the viewpoint of the active menu and shows at most one timed interstitial.
 * OnGUI draws the buttons and turns clicks and swipes into changes of the settings flags and
 * target indices. The flags settings.levelmenu, carmenu and controlmenu, all false for the main
 * garage view, are the state Update and OnGUI share, while processSwipe2 feeds swipeX, swipeStart
 * and touchclicked, which OnGUI consumes and resets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Advertisements;

/// <summary>
/// Every sound goes through the legacy audio shortcut, which reads the AudioSource on this same
/// GameObject.
/// </summary>
public class GUI_garage : MonoBehaviour
{
    /// <summary>
    /// Overwritten every Update with the current value of purchases.purchased.
    /// </summary>
    public GUIText gtext;
    [SerializeField]
    string gameId = "YOUR_UNITY_ADS_GAME_ID";
    /// <summary>
    /// Set when a rewarded video is requested and cleared in its result callback, so repeated taps
    /// on the get-coins button cannot queue a second video while one is playing.
    /// </summary>
    private bool adsShowing = false;
    /// <summary>
    /// Once set, Update never shows another timed ad for the life of this component, whichever ad
    /// network served the first one.
    /// </summary>
    private bool showedStartAd = false;
    /// <summary>
    /// Raised by the rewarded-video callback; Update plays the cashier sound once when it sees the
    /// flag with sound on, then clears it.
    /// </summary>
    public bool cashiersoundplay;
    /// <summary>
    /// Stays null until LoadALevel starts a scene load; from then on OnGUI draws only the loading
    /// screen and progress text instead of any menu.
    /// </summary>
    private AsyncOperation async = null;
    public Texture2D loadingscreen;
    public Texture2D blackbg;
    /// <summary>
    /// Lerp factor per second for the camera glide: at 60 fps and a value of 5, each frame covers
    /// about 5/60, or 8.3%, of the remaining distance, so the camera eases in and never overshoots.
    /// </summary>
    public int camspeed = 5;
    /// <summary>
    /// Each child of these three parents must hold a child camera with a fixed name (LevelCamera,
    /// CarCamera, ControlsCam); GetCameras reads them in hierarchy order, so child order sets the
    /// index of each level, car and control viewpoint.
    /// </summary>
    public GameObject Levels;
    public GameObject Cars;
    public GameObject Controls;
    /// <summary>
    /// These two placards switch between carboughtmat and cardefmat in SetCarPlacards, according to
    /// plstats.car2bought and car3bought.
    /// </summary>
    public GameObject carplacard02;
    public GameObject carplacard03;
    public Material cardefmat;
    public Material carboughtmat;
    /// <summary>
    /// Filled at runtime by GetCameras, so anything assigned in the inspector is appended to rather
    /// than replaced.
    /// </summary>
    public List<Camera> LevelCameras = new List<Camera>();
    public List<Camera> CarCameras = new List<Camera>();
    public List<Camera> ControlCameras = new List<Camera>();
    /// <summary>
    /// Indexed by settings.currentcar; SetCarModel leaves only that entry active.
    /// </summary>
    public List<GameObject> CarModels = new List<GameObject>();
    /// <summary>
    /// Index into LevelCameras, starting from settings.currentlevel and wrapping at both ends when
    /// stepped by buttons or swipes.
    /// </summary>
    private int CamTarget;
    /// <summary>
    /// Index into CarCameras; 0 is the car that needs no purchase, while 1 and 2 are gated by
    /// plstats.car2bought and car3bought.
    /// </summary>
    private int CarCamTarget;
    /// <summary>
    /// Index into ControlCameras, written back to settings.currentcontrol when the player confirms
    /// a choice.
    /// </summary>
    private int ControlCamTarget;

    //classes
    Settings settings;
    /// <summary>
    /// Resolved by tag in Awake and Start; if no object carries the tag, FindGameObjectWithTag
    /// returns null and the GetComponent call throws.
    /// </summary>
    Purchases purchases;
    playerstats plstats;
    AdTimer adtimer;
    LeaderBoards leaderboards;
    Unibillmanage unimanage;
    GoogleMobileAdsScript admob;
    public coinscomp coinscomponent;

    public Camera maincam;
    /// <summary>
    /// Reference width the button textures are authored for; every size and offset is scaled by
    /// Screen.width divided by this, so the layout keeps its proportions across resolutions.
    /// </summary>
    private float native_width = 2048;
    private Rect titleRect;
    /// <summary>
    /// Middle third of the screen horizontally and middle half vertically; a tap that starts here
    /// confirms the current choice in a submenu.
    /// </summary>
    private Rect screencenterarea;
	public Texture2D getcoinsbutton;
    public Texture2D coinbackgr;
    public Texture2D coinbutton;
    public Texture2D buybutton;
    public Texture2D carbutton;
    public Texture2D garagebutton;
    public Texture2D playbutton;
    public Texture2D storebutton;
    public Texture2D helpbutton;
    public Texture2D leftbutton;
    public Texture2D rightbutton;
    public Texture2D soundbutton;
    public Texture2D musicbutton;
    public Texture2D shadowbutton;
    public Texture2D steerbutton;
    public Texture2D leaderboardsbutton;
    /// <summary>
    /// Global multipliers applied on top of ratiox: guielementsize scales every button, and each
    /// per-button Size field then scales that button alone.
    /// </summary>
    public float titleelementsize = 1;
    public float guielementsize = 1;
    /// <summary>
    /// Edge margin in native pixels; Start converts it to screen pixels as floatborder.
    /// </summary>
    public float guifloatborder = 5;
    public float playButtonSize = 1;
    public float storeButtonSize = 1;
    public float storeButtonBorder = 1;
    /// <summary>
    /// Changed at runtime: it becomes 0 when the car or steering menu opens and 200 after a choice
    /// is confirmed, and garagebuttonRect is rebuilt each time so the garage button moves sideways.
    /// </summary>
    public float garageButtonSize = 1;
    public float garageButtonBorder = 1;
    public float carButtonSize = 1;
    public float carButtonBorder = 1;
    public float steerButtonSize = 1;
    public float steerButtonBorder = 1;
    public float leaderboardsButtonSize = 1;
    public float leaderboardsButtonBorder = 1;
    public float buyButtonSize = 1;
    public float buyButtonBorder = 1;
    public float coinButtonSize = 1;
    public float coinButtonBorder = 1;
    public float getcoinsButtonSize = 1;
    public float getcoinsButtonBorder = 1;
    public float helpButtonSize = 1;
    public float helpButtonBorder = 1;
    public float leftButtonSize = 1;
    public float rightButtonSize = 1;
    public float soundButtonSize = 1;
    public float soundButtonBorder = 1;
    public float musicButtonSize = 1;
    public float musicButtonBorder = 1;
    public float shadowButtonSize = 1;
    public float shadowButtonBorder = 1;
    private Rect getcoinsbuttonRect;
    private Rect cointextRect;
    private Rect coinbackgrRect;
    private Rect coinbuttonRect;
    private Rect buybuttonRect;
    private Rect carbuttonRect;
    private Rect garagebuttonRect;
    private Rect playbuttonRect;
    private Rect storebuttonRect;
    private Rect helpbuttonRect;
    private Rect leftbuttonRect;
    private Rect rightbuttonRect;
    private Rect soundbuttonRect;
    private Rect musicbuttonRect;
    private Rect shadowbuttonRect;
    private Rect steerbuttonRect;
    private Rect leaderboardsbuttonRect;
    public AudioClip clicksound;
    public AudioClip cashiersound;
    public AudioClip enginerevsound;
    public GUIStyle playbuttonstyle;
    public GUIStyle storebuttonstyle;
    public GUIStyle storerestorebuttonstyle;
    public GUIStyle garagebuttonstyle;
    public GUIStyle carbuttonstyle;
    public GUIStyle buybuttonstyle;
    public GUIStyle coinbuttonstyle;
    public GUIStyle getcoinsbuttonstyle;
    public GUIStyle helpbuttonstyle;
    public GUIStyle leftbuttonstyle;
    public GUIStyle rightbuttonstyle;
    public GUIStyle soundbuttonstyle;
    public GUIStyle musicbuttonstyle;
    public GUIStyle shadowbuttonstyle;
    public GUIStyle steerbuttonstyle;
    public GUIStyle leaderboardsbuttonstyle;
    public GUIStyle cointextstyle;
    /// <summary>
    /// Screen pixels per native pixel, for example 1024 / 2048 = 0.5 on a 1024-wide screen; it is
    /// also used for vertical sizes, so buttons keep their aspect ratio.
    /// </summary>
    public float ratiox;

    //border from screen edges for all buttons, relative to
    //playbutton. derive from screen resolution
    public float floatborder;
    private Vector2 swipeStart = Vector2.zero;
    private Vector2 swipeEnd = Vector2.zero;
    /// <summary>
    /// Horizontal drag distance in screen pixels, start minus current, so a drag to the left is
    /// positive; OnGUI treats a value beyond ±150 as one step.
    /// </summary>
    float swipeX;
    /// <summary>
    /// Set by processSwipe2 when a short tap began inside screencenterarea; each OnGUI handler that
    /// acts on it, and every button press, clears it so a single tap is used only once.
    /// </summary>
    bool touchclicked = false;
    //0 - idle, 1 - touched not moved, 2 - touched moved
    int touchPhase = 0;

    /// <summary>
    /// Starts an asynchronous scene load and stores the operation in async, which OnGUI reads for
    /// both the switch to the loading screen and the percentage shown.
    /// </summary>
    IEnumerator LoadALevel(int level)
    {
        async = Application.LoadLevelAsync(level);
        yield return async;
    }

    /// <summary>
    /// Runs before Start, so settings, purchases and adtimer are ready when Start reads
    /// settings.currentlevel; GetCameras needs Levels, Cars and Controls assigned in the inspector.
    /// </summary>
    void Awake()
    {
        // find components
        GetCameras();
		// Settings and Purchases are two components on the same tagged object, so both lookups
		// find that one object.
		settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<Settings>();
        purchases = GameObject.FindGameObjectWithTag("Settings").GetComponent<Purchases>();
        adtimer = GameObject.FindGameObjectWithTag("AdTimer").GetComponent<AdTimer>();
    }	

    void Start()
    {

        //get classes
        CamTarget = settings.currentlevel;       
        // The remaining lookups happen here rather than in Awake; SetCarPlacards and the ad check
        // at the end of Start depend on plstats found here.
        plstats = GameObject.FindGameObjectWithTag("PlayerStats").GetComponent<playerstats>();
        coinscomponent = GameObject.FindGameObjectWithTag("Coins").GetComponent<coinscomp>();
        leaderboards = GameObject.FindGameObjectWithTag("LeaderBoards").GetComponent<LeaderBoards>();
        unimanage = GameObject.FindGameObjectWithTag("Unibill").GetComponent<Unibillmanage>();
        admob = GameObject.FindGameObjectWithTag("AdMob").GetComponent<GoogleMobileAdsScript>();
        // native_width is a float, so this is true division: 1536 / 2048 gives 0.75 rather than 0.
        ratiox = Screen.width/native_width;
        // Edge margin in screen pixels; with guifloatborder 5 on a 1024-wide screen this is 1024 *
        // 5 / 2048 = 2.5.
        floatborder = Screen.width*guifloatborder/native_width;
        // Anchored to the bottom-right corner: for a 256-pixel-wide texture on a 1024-wide screen
        // with both multipliers at 1, the width is 256 * 0.5 = 128 and x = 1024 - 128 - 2.5 =
        // 893.5.
        playbuttonRect =new Rect(Screen.width -playbutton.width*ratiox*guielementsize*playButtonSize-floatborder,
                                 Screen.height -playbutton.height*ratiox*guielementsize*playButtonSize-floatborder,
                                 playbutton.width*ratiox*guielementsize*playButtonSize,
                                 playbutton.height*ratiox*guielementsize*playButtonSize);
       

        // Top-right corner, inset by floatborder on both sides.
        coinbackgrRect = new Rect(Screen.width-floatborder-coinbackgr.width*ratiox*guielementsize,
                                  floatborder,coinbackgr.width * ratiox*guielementsize,
                                  coinbackgr.height * ratiox*guielementsize);
        // Same box as the coin background but pushed right by 40 native pixels (20 on a 1024-wide
        // screen), so the coin count sits clear of the background's left edge.
        cointextRect = new Rect(Screen.width - floatborder - coinbackgr.width * ratiox * guielementsize+40*ratiox,
                                  floatborder, coinbackgr.width * ratiox * guielementsize,
                                  coinbackgr.height * ratiox * guielementsize);
        // Like the other bottom-right buttons it shares the play button's corner anchor; its
        // Border field, in native pixels scaled by ratiox, slides it further left so buttons that
        // appear together do not overlap.
        garagebuttonRect =new Rect(Screen.width -garagebutton.width*ratiox*guielementsize*garageButtonSize-floatborder-garageButtonBorder*ratiox,
                                 Screen.height -garagebutton.height*ratiox*guielementsize*garageButtonSize-floatborder,
                                 garagebutton.width*ratiox*guielementsize*garageButtonSize,
                                 garagebutton.height*ratiox*guielementsize*garageButtonSize);        
        // Car, steering, leaderboard, get-coins, buy and coin buttons all follow the same pattern,
        // differing only in texture, Size and Border.
        carbuttonRect = new Rect(Screen.width - carbutton.width * ratiox * guielementsize * carButtonSize 
                                - floatborder- carButtonBorder * ratiox,
                                 Screen.height - carbutton.height * ratiox * guielementsize * carButtonSize - floatborder,
                                 carbutton.width * ratiox * guielementsize * carButtonSize,
                                 carbutton.height * ratiox * guielementsize * carButtonSize);
        steerbuttonRect = new Rect(Screen.width - steerbutton.width * ratiox * guielementsize * steerButtonSize
                                - floatborder - steerButtonBorder * ratiox,
                                 Screen.height - steerbutton.height * ratiox * guielementsize * steerButtonSize - floatborder,
                                 steerbutton.width * ratiox * guielementsize * steerButtonSize,
                                 steerbutton.height * ratiox * guielementsize * steerButtonSize);
        leaderboardsbuttonRect = new Rect(Screen.width - leaderboardsbutton.width * ratiox * guielementsize * leaderboardsButtonSize
                                - floatborder - leaderboardsButtonBorder * ratiox,
                                 Screen.height - leaderboardsbutton.height * ratiox * guielementsize * leaderboardsButtonSize - floatborder,
                                 leaderboardsbutton.width * ratiox * guielementsize * leaderboardsButtonSize,
                                 leaderboardsbutton.height * ratiox * guielementsize * leaderboardsButtonSize);
        getcoinsbuttonRect = new Rect(Screen.width - getcoinsbutton.width * ratiox * guielementsize * getcoinsButtonSize
                                - floatborder - getcoinsButtonBorder * ratiox,
                                 Screen.height - getcoinsbutton.height * ratiox * guielementsize * getcoinsButtonSize - floatborder,
                                 getcoinsbutton.width * ratiox * guielementsize * getcoinsButtonSize,
                                 getcoinsbutton.height * ratiox * guielementsize * getcoinsButtonSize);
        buybuttonRect = new Rect(Screen.width - buybutton.width * ratiox*guielementsize*buyButtonSize 
                                 - floatborder - buyButtonBorder * ratiox,
                                 Screen.height - buybutton.height * ratiox * guielementsize * buyButtonSize - floatborder,
                                 buybutton.width * ratiox * guielementsize * buyButtonSize,
                                 buybutton.height * ratiox * guielementsize * buyButtonSize);
        coinbuttonRect = new Rect(Screen.width - coinbutton.width * ratiox*guielementsize* coinButtonSize - floatborder - coinButtonBorder * ratiox,
                                 Screen.height - coinbutton.height * ratiox*guielementsize* coinButtonSize- floatborder,
                                 coinbutton.width * ratiox*guielementsize* coinButtonSize,
                                 coinbutton.height * ratiox*guielementsize* coinButtonSize);

        // Vertically centred on 1/2.5 = 40% of the screen height; texture height is an int, so
        // height / 2 truncates before scaling (a 101-pixel texture gives 50).
        rightbuttonRect = new Rect(Screen.width - rightbutton.width * ratiox * guielementsize * rightButtonSize - floatborder,
                                 Screen.height / 2.5f - rightbutton.height / 2 * ratiox * guielementsize * rightButtonSize,
                                 rightbutton.width * ratiox * guielementsize * rightButtonSize,
                                 rightbutton.height * ratiox * guielementsize * rightButtonSize);
        // Mirrors the right arrow against the left edge.
        leftbuttonRect = new Rect(floatborder, Screen.height / 2.5f - leftbutton.height / 2 * ratiox * guielementsize * leftButtonSize,
                                leftbutton.width * ratiox * guielementsize * leftButtonSize,
                                leftbutton.height * ratiox * guielementsize * leftButtonSize);
        // Sound, music and shadow toggles stack up from the bottom-left corner, each lifted by its
        // own Border value.
        soundbuttonRect =new Rect(floatborder,
                                 Screen.height -soundbutton.height*ratiox*guielementsize*soundButtonSize-floatborder-soundButtonBorder*ratiox,
                                 soundbutton.width*ratiox*guielementsize*soundButtonSize,
                                 soundbutton.height*ratiox*guielementsize*soundButtonSize);
        musicbuttonRect =new Rect(floatborder,
                                 Screen.height -musicbutton.height*ratiox*guielementsize*musicButtonSize-floatborder-musicButtonBorder*ratiox,
                                 musicbutton.width*ratiox*guielementsize*musicButtonSize,
                                 musicbutton.height*ratiox*guielementsize*musicButtonSize);
        shadowbuttonRect =new Rect(floatborder,
                                 Screen.height -shadowbutton.height*ratiox*guielementsize*shadowButtonSize-floatborder-shadowButtonBorder*ratiox,
                                 shadowbutton.width*ratiox*guielementsize*shadowButtonSize,
                                 shadowbutton.height*ratiox*guielementsize*shadowButtonSize);
        // On a 1024 x 768 screen this is x 341.3 to 682.7 and y 192 to 576; it is centred
        // vertically, so the opposite y directions of GUI and touch coordinates land on the same
        // band.
        screencenterarea = new Rect(Screen.width / 3f, Screen.height / 4f, Screen.width / 3f, Screen.height / 4f * 2f);
		// Shows the saved car before any menu is opened; settings.currentcar must be a valid
		// CarModels index.
		SetCarModel();
        CarCamTarget = settings.currentcar;
        ControlCamTarget = settings.currentcontrol;
        SetCarPlacards();
        //initialize ads
        if (!plstats.car2bought || !plstats.car3bought)
        {
            // Skipped once both cars are owned, which also matches OnGUI, where the get-coins
            // button and the coin counter are drawn only while a car is still unowned.
            Advertisement.Initialize(gameId, true);
        }
    }

    /// <summary>
    /// Runs the timed ads first, then moves Camera.main toward the viewpoint of whichever menu flag
    /// is set, then plays a pending cashier sound.
    /// </summary>
    void Update()
    {
        gtext.text = "Purchased: "+ purchases.purchased.ToString();
        // Once purchases.purchased is true, neither timed ad is shown again.
        if (!purchases.purchased)
        {
            // Needs three conditions at once: the video zone is ready, no timed ad has been shown
            // yet, and adtimer reports its interval has passed; the timer is reset so its next
            // interval starts from now.
            if (Advertisement.isReady("defaultVideoAndPictureZone")&&!showedStartAd&&adtimer.timetoshow)
            {
                Debug.Log("Showing ad");
                showedStartAd = true;
                adtimer.timetoshow = false;
                adtimer.timer = 0;
                // pause makes the ad pause the game while it plays; no callback is needed because
                // this ad gives no reward.
                var options = new ShowOptions { pause = true, resultCallback = null };
                Advertisement.Show("defaultVideoAndPictureZone", options);
            }

            // Fallback for the same moment when the video zone is not ready; because the first
            // branch sets showedStartAd, only one of the two can fire per component.
            if (adtimer.timetoshow && !Advertisement.isReady("defaultVideoAndPictureZone") && !showedStartAd)
            {
                Debug.Log("Showing google interstitial");
                admob.ShowInterstitialAd();
                showedStartAd = true;
                adtimer.timetoshow = false;
                adtimer.timer = 0;
            }
        }        
        // The menu flags are tested in priority order, so if more than one were set, the level
        // menu would win.
        if (settings.levelmenu)
        {
            // Swipe input is read only inside a submenu; on the main garage view swipeX keeps its
            // last value and is not used.
            processSwipe2();
            // Position and rotation each ease toward the target camera every frame; Camera.main is
            // the camera that moves, the LevelCameras only mark poses.
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,
                                             LevelCameras[CamTarget].transform.position, Time.deltaTime * camspeed);
            // While a finger is dragging, the view is nudged along a world axis by swipeX / 10000,
            // so a 200-pixel drag shifts it 0.02 units; once swipeX is reset the lerp pulls it
            // back.
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 
                                                         Camera.main.transform.position.y,
                                                         Camera.main.transform.position.z-swipeX/10000);
            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation,
                                             LevelCameras[CamTarget].transform.rotation, Time.deltaTime * camspeed);
        }
        else if (settings.carmenu)
        {
            processSwipe2();
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,
                                             CarCameras[CarCamTarget].transform.position, Time.deltaTime * camspeed);
            // The car menu nudges along x instead of z, and the control menu nudges along +z,
            // giving each set of viewpoints its own drag direction.
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x-swipeX / 10000,
                                                         Camera.main.transform.position.y,
                                                         Camera.main.transform.position.z);
            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation,
                                             CarCameras[CarCamTarget].transform.rotation, Time.deltaTime * camspeed);
        }
        else if (settings.controlmenu)
        {
            processSwipe2();
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,
                                             ControlCameras[ControlCamTarget].transform.position, Time.deltaTime * camspeed);
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x,
                                                         Camera.main.transform.position.y,
                                                         Camera.main.transform.position.z+swipeX / 10000);            
            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation,
                                             ControlCameras[ControlCamTarget].transform.rotation, Time.deltaTime * camspeed);
        }
        else
        {
            // With no menu flag set, the camera returns to the pose of CameraMain.
            Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,
                                                maincam.transform.position, Time.deltaTime * camspeed);
            Camera.main.transform.rotation = Quaternion.Lerp(Camera.main.transform.rotation,
                                                maincam.transform.rotation, Time.deltaTime * camspeed);
        }
        // The flag is cleared only when the sound actually plays.
        if (settings.soundon&& cashiersoundplay)
        {
            audio.PlayOneShot(cashiersound);
            cashiersoundplay = false;
        }
    }        
   
    /// <summary>
    /// Deactivates every model and then activates the one at settings.currentcar, so exactly one is
    /// visible; an index outside the list throws.
    /// </summary>
    void SetCarModel()
    {
        for (int i=0;i<CarModels.Count;i++)
        {
            CarModels[i].SetActive(false);
        }
        CarModels[settings.currentcar].SetActive(true);
    }

    /// <summary>
    /// Colours the placards of cars 2 and 3 from the ownership flags in plstats, so it must run
    /// again after anything changes car2bought or car3bought.
    /// </summary>
    public void SetCarPlacards()
    {
        if(plstats.car2bought)
        {
            carplacard02.renderer.material = carboughtmat;
        }else
        {
            carplacard02.renderer.material = cardefmat;
        }
        if (plstats.car3bought)
        {
            carplacard03.renderer.material = carboughtmat;
        }else
        {
            carplacard03.renderer.material = cardefmat;
        }
    }

    /// <summary>
    /// Rebuilds the viewpoint lists from the scene hierarchy; each child lacking the expected named
    /// camera makes Find return null and GetComponent throw.
    /// </summary>
    void GetCameras()
    {
        // CameraMain is only a pose marker for the main view; Update moves Camera.main, not this
        // camera.
        maincam = GameObject.Find("CameraMain").GetComponent<Camera>();
        foreach(Transform child in Levels.transform)
        {
            LevelCameras.Add(child.transform.Find("LevelCamera").GetComponent<Camera>());
        } 
        foreach(Transform child in Cars.transform)
        {
            CarCameras.Add(child.transform.Find("CarCamera").GetComponent<Camera>());
        }  
        foreach(Transform child in Controls.transform)
        {
            ControlCameras.Add(child.transform.Find("ControlsCam").GetComponent<Camera>());
        }   
    }

    /// <summary>
    /// Draws, in order, the rewarded-ad button, the coin counter, and then either the loading
    /// screen or the controls for the active menu; OnGUI runs more than once per frame, so every
    /// branch re-reads the flags on each pass.
    /// </summary>
    void OnGUI()
    {
        // Rewarded coins are offered only while at least one car is unowned, only on the main
        // garage view, and only when the rewarded zone reports ready.
        if (!plstats.car2bought || !plstats.car3bought)
        {
            if (!settings.levelmenu && !settings.carmenu&&!settings.controlmenu)
            {
                if (Advertisement.isReady("rewardedVideoZone"))
                {
                    // An empty label with a tooltip string: the texture comes entirely from the
                    // GUIStyle.
                    if (GUI.Button(getcoinsbuttonRect, new GUIContent(string.Empty, "GetCoins"), getcoinsbuttonstyle))
                    {
                        if (!adsShowing)
                        {
                            adsShowing = true;
                            // The callback runs after the video ends; it clears adsShowing
                            // whatever the result, so another video can be requested.
                            var options = new ShowOptions { pause = true, resultCallback = result => {
                                    adsShowing = false;
                                    // Only a fully watched video pays out; a skipped or failed one
                                    // is just logged.
                                    if (result == ShowResult.Finished)
                                    {
                                        Debug.Log("YOU GOT MORE COINS!!!! :)");
                                        // Adds 50 coins and asks Update to play the cashier sound
                                        // on its next frame.
                                        coinscomponent.AddCoins(50);
                                        cashiersoundplay = true;
                                    }
                                    else
                                    {
                                        Debug.Log("Cheater :)");
                                    }
                                }
                            };
                            Advertisement.Show("rewardedVideoZone", options);
                        }
                    }
                }
            }
        }
        // The coin counter is hidden once both cars are owned.
        if (!plstats.car2bought || !plstats.car3bought)
        {
            GUI.DrawTexture(coinbackgrRect, coinbackgr);
            // Font size scales with the screen: 40 native points become 20 on a 1024-wide screen.
            cointextstyle.fontSize = (int)( ratiox * 40);
            GUI.Label(cointextRect,coinscomponent.coins.ToString(),cointextstyle);
        }
        // Once a level load has started, the menus are no longer drawn, so no further input can
        // change settings during loading.
        if (async != null)
        {
            // Draw a background to hide the old scene
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackbg);
            // Draw the loading screen
            GUI.DrawTexture(new Rect(Screen.width / 2f - (loadingscreen.width * ratiox) / 2, Screen.height / 2f - (loadingscreen.height * ratiox) / 2, loadingscreen.width * ratiox, loadingscreen.height * ratiox), loadingscreen);
            // Changes the shared GUI.skin label style, which affects every later GUI.Label drawn
            // with the default skin.
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.skin.label.fontSize = 30;
            // Write load percentage
            GUI.Label(new Rect(0, Screen.height / 2f, Screen.width, Screen.height / 2f), string.Format("{0:N0}%", (async.progress * 100)));
        }
        else
        {

            // Main garage view: play, car select, steering setup, leaderboards and the three
            // toggles.
            if (!settings.levelmenu && !settings.carmenu && !settings.controlmenu)
            {
                // Clears any tap stored earlier so that it cannot confirm something in a menu
                // opened from here.
                touchclicked = false;
                // On the main view Play only opens the level menu, starting from the stored level;
                // loading happens from the level menu.
                if (GUI.Button(playbuttonRect, new GUIContent(string.Empty, "Play"), playbuttonstyle))
                {
                    settings.currentlevel = CamTarget;
                    settings.levelmenu = true;
                    settings.carmenu = false;
                    settings.controlmenu = false;

                }
                // Opening the car menu sets the garage button's border to 0, moving it back onto
                // the bottom-right corner where the play button sits on the main view.
                if (GUI.Button(carbuttonRect, new GUIContent(string.Empty, "Carselect"), carbuttonstyle))
                {
                    garageButtonBorder = 0;
                    garagebuttonRect = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize * garageButtonSize - floatborder - garageButtonBorder * ratiox,
                                 Screen.height - garagebutton.height * ratiox * guielementsize * garageButtonSize - floatborder,
                                 garagebutton.width * ratiox * guielementsize * garageButtonSize,
                                 garagebutton.height * ratiox * guielementsize * garageButtonSize);
                    settings.levelmenu = false;
                    settings.controlmenu = false;
                    settings.carmenu = true;

                }
                // The steering setup opens the control menu with the same garage button placement
                // as the car menu.
                if (GUI.Button(steerbuttonRect, new GUIContent(string.Empty, "SteerSetup"), steerbuttonstyle))
                {
                    garageButtonBorder = 0;
                    garagebuttonRect = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize * garageButtonSize - floatborder - garageButtonBorder * ratiox,
                                 Screen.height - garagebutton.height * ratiox * guielementsize * garageButtonSize - floatborder,
                                 garagebutton.width * ratiox * guielementsize * garageButtonSize,
                                 garagebutton.height * ratiox * guielementsize * garageButtonSize);
                    settings.levelmenu = false;
                    settings.controlmenu = true;
                    settings.carmenu = false;

                }
                if (GUI.Button(leaderboardsbuttonRect, new GUIContent(string.Empty, "Leaderboards"), leaderboardsbuttonstyle))
                {
                    leaderboards.ShowLeaderboards();
                }

                // Each toggle writes straight back into settings, so a change takes effect on the
                // next frame; the click sound for it comes from the GUI.changed check at the end.
                settings.soundon = GUI.Toggle(soundbuttonRect, settings.soundon, new GUIContent(string.Empty, "Soundonoff"), soundbuttonstyle);
                settings.musicon = GUI.Toggle(musicbuttonRect, settings.musicon, new GUIContent(string.Empty, "Musiconoff"), musicbuttonstyle);
                settings.shadowon = GUI.Toggle(shadowbuttonRect, settings.shadowon, new GUIContent(string.Empty, "Shadowonoff"), shadowbuttonstyle);
            }
            // Level menu: arrows or swipes step through levels, and Play or a centre tap loads the
            // selected one.
            if (settings.levelmenu && !settings.carmenu && !settings.controlmenu)
            {
                if (GUI.Button(rightbuttonRect, new GUIContent(string.Empty, "Right"), rightbuttonstyle))
                {
                    // Wraps around: with three level cameras, stepping right from index 2 gives 0,
                    // and stepping left from 0 gives 2.
                    CamTarget++;
                   
                    if (CamTarget > LevelCameras.Count - 1)
                    {
                        CamTarget = 0;
                    }
                    touchclicked = false;                    
                }
                // A drag of more than 150 pixels to the left steps right; swipeX is zeroed and
                // touchPhase set to 2 so the same drag cannot step again.
                if (swipeX > 150)
                {
                    touchclicked = false;
                    swipeX = 0;
                    touchPhase = 2;
                    CamTarget++;                   
                    if (CamTarget > LevelCameras.Count - 1)
                    {
                        CamTarget = 0;
                    }
                }
                if (GUI.Button(leftbuttonRect, new GUIContent(string.Empty, "Left"), leftbuttonstyle))
                {
                    CamTarget--;                    
                    if (CamTarget < 0)
                    {
                        CamTarget = LevelCameras.Count - 1;
                    }
                    touchclicked = false;                    
                }
                if (swipeX < -150)
                {
                    touchclicked = false;
                    swipeX = 0;
                    touchPhase = 2;
                    CamTarget--;                    
                    if (CamTarget < 0)
                    {
                        CamTarget = LevelCameras.Count - 1;
                    }
                }
                // Records the level and starts loading scene build index CamTarget + 1, so level
                // camera 0 loads scene 1.
                if (GUI.Button(playbuttonRect, new GUIContent(string.Empty, "Play"), playbuttonstyle))
                {
                    settings.levelmenu = true;
                    settings.currentlevel = CamTarget;
                    touchclicked = false;
                    StartCoroutine(LoadALevel(CamTarget + 1));                    
                }
                //click on screencenter processing
                if (touchclicked && screencenterarea.Contains(swipeStart))
                {
                    // The centre tap loads the level just like the Play button.
                    touchclicked = false;
                    settings.levelmenu = true;
                    settings.currentlevel = CamTarget;
                    StartCoroutine(LoadALevel(CamTarget + 1));
                }
                // Returns to the main view without loading; CamTarget is kept and the main-view
                // Play button saves it.
                if (GUI.Button(garagebuttonRect, new GUIContent(string.Empty, "Garage"), garagebuttonstyle))
                {
                    settings.levelmenu = false;
                    settings.carmenu = false;
                    settings.controlmenu = false;
                    touchclicked = false;
                }
            }
            // Car menu: browsing shows each car's camera, and what can be done depends on
            // CarCamTarget and ownership.
            if (settings.carmenu)
            {
                if (GUI.Button(rightbuttonRect, new GUIContent(string.Empty, "Right"), rightbuttonstyle))
                {
                    CarCamTarget++;
                    
                    if (CarCamTarget > CarCameras.Count - 1)
                    {
                        CarCamTarget = 0;
                    }
                    touchclicked = false;                   

                }
                if (swipeX > 150)
                {
                    touchclicked = false;
                    swipeX = 0;
                    touchPhase = 2;
                    CarCamTarget++;                    
                    if (CarCamTarget > CarCameras.Count - 1)
                    {
                        CarCamTarget = 0;
                    }
                }
                if (GUI.Button(leftbuttonRect, new GUIContent(string.Empty, "Left"), leftbuttonstyle))
                {
                    CarCamTarget--;
                   
                    if (CarCamTarget < 0)
                    {
                        CarCamTarget = CarCameras.Count - 1;
                    }
                    touchclicked = false;                 

                }
                if (swipeX < -150)
                {
                    touchclicked = false;
                    swipeX = 0;
                    touchPhase = 2;
                    CarCamTarget--;                    
                    if (CarCamTarget < 0)
                    {
                        CarCamTarget = CarCameras.Count - 1;
                    }
                }
                // Car 0 needs no purchase, so it can always be chosen with the garage button or a
                // centre tap.
                if (CarCamTarget == 0)
                {
                    if (GUI.Button(garagebuttonRect, new GUIContent(string.Empty, "Garage"), garagebuttonstyle))
                    {
                        touchclicked = false;
                        settings.currentcar = CarCamTarget;
						SetCarModel();
                        // After a choice the garage button is moved left by 200 native pixels and
                        // rebuilt, and the flags return to the main view.
                        garageButtonBorder = 200;
                        garagebuttonRect = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize * garageButtonSize - floatborder - garageButtonBorder * ratiox,
                                 Screen.height - garagebutton.height * ratiox * guielementsize * garageButtonSize - floatborder,
                                 garagebutton.width * ratiox * guielementsize * garageButtonSize,
                                 garagebutton.height * ratiox * guielementsize * garageButtonSize);
                        settings.levelmenu = false;
                        settings.carmenu = false;
                        settings.controlmenu = false;
                    }
                    // A centre tap does exactly what the garage button above does.
                    if (touchclicked && screencenterarea.Contains(swipeStart))
                    {
                        touchclicked = false;
                        settings.currentcar = CarCamTarget;
                        SetCarModel();
                        garageButtonBorder = 200;
                        garagebuttonRect = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize * garageButtonSize - floatborder - garageButtonBorder * ratiox,
                                 Screen.height - garagebutton.height * ratiox * guielementsize * garageButtonSize - floatborder,
                                 garagebutton.width * ratiox * guielementsize * garageButtonSize,
                                 garagebutton.height * ratiox * guielementsize * garageButtonSize);
                        settings.levelmenu = false;
                        settings.carmenu = false;
                        settings.controlmenu = false;
                    }
                }
                // Car 1 shows purchase buttons while unowned and the choose actions once owned.
                if (CarCamTarget == 1)
                {
                    if (!plstats.car2bought)
                    {
                        if (GUI.Button(buybuttonRect, new GUIContent(string.Empty, "Buy1"), buybuttonstyle))
                        {
                            Debug.Log("BuyCar 02");
                            // Starts store purchase 0 for this car; the placards are refreshed
                            // right away from the current plstats values.
                            unimanage.Purchase(0);
                            touchclicked = false;
                            if (settings.soundon)
                            {
                                audio.PlayOneShot(enginerevsound);
                            }
                            SetCarPlacards();
                        }
                        // The coin purchase button appears only with at least 5000 coins.
                        if (coinscomponent.coins >= 5000)
                        {
                            if (GUI.Button(coinbuttonRect, new GUIContent(string.Empty, "BuywCoins1"), coinbuttonstyle))
                            {
                                touchclicked = false;
                                Debug.Log("BuyCar 02");
                                // Stores ownership in PlayerPrefs under car02 and also sets the
                                // live plstats flag so the placard updates right away.
                                PlayerPrefs.SetInt("car02",5);
                                plstats.car2bought = true;
                                // Deducts the 5000 coins the button check above required.
                                coinscomponent.DecCoins(5000);
                                if (settings.soundon)
                                {
                                    audio.PlayOneShot(enginerevsound);
                                }
                                SetCarPlacards();
                            }
                        }
                    }else
                    {
                        if (GUI.Button(garagebuttonRect, new GUIContent(string.Empty, "Garage"), garagebuttonstyle))
                        {
                            touchclicked = false;
                            settings.currentcar = CarCamTarget;
                            SetCarModel();
                            garageButtonBorder = 200;
                            garagebuttonRect = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize * garageButtonSize - floatborder - garageButtonBorder * ratiox,
                                     Screen.height - garagebutton.height * ratiox * guielementsize * garageButtonSize - floatborder,
                                     garagebutton.width * ratiox * guielementsize * garageButtonSize,
                                     garagebutton.height * ratiox * guielementsize * garageButtonSize);
                            settings.levelmenu = false;
                            settings.carmenu = false;
                            settings.controlmenu = false;
                        }
                        if (touchclicked && screencenterarea.Contains(swipeStart))
                        {
                            touchclicked = false;
                            settings.currentcar = CarCamTarget;
                            SetCarModel();
                            garageButtonBorder = 200;
                            garagebuttonRect = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize * garageButtonSize - floatborder - garageButtonBorder * ratiox,
                                     Screen.height - garagebutton.height * ratiox * guielementsize * garageButtonSize - floatborder,
                                     garagebutton.width * ratiox * guielementsize * garageButtonSize,
                                     garagebutton.height * ratiox * guielementsize * garageButtonSize);
                            settings.levelmenu = false;
                            settings.carmenu = false;
                            settings.controlmenu = false;
                        }                       
                    }
                }
                if (CarCamTarget == 2)
                {
                    if (!plstats.car3bought)
                    {
                        if (GUI.Button(buybuttonRect, new GUIContent(string.Empty, "Buy2"), buybuttonstyle))
                        {
                            touchclicked = false;
                            Debug.Log("BuyCar 03");
                            unimanage.Purchase(1);
                            if (settings.soundon)
                            {
                                audio.PlayOneShot(enginerevsound);
                            }
                            SetCarPlacards();
                        }
                        // Car 2 costs 10000 coins, with the same pattern as car 1.
                        if (coinscomponent.coins >= 10000)
                        {
                            if (GUI.Button(coinbuttonRect, new GUIContent(string.Empty, "BuywCoins2"), coinbuttonstyle))
                            {
                                touchclicked = false;
                                Debug.Log("BuyCar 03");
                                PlayerPrefs.SetInt("car03",5);
                                plstats.car3bought = true;
                                coinscomponent.DecCoins(10000);
                                // Buying this car with coins also stores and sets the purchased
                                // state and calls admob.KillAds, so Update stops showing timed ads
                                // from then on.
                                PlayerPrefs.SetInt("Purchased", 5);
                                purchases.purchased = true;
                                admob.KillAds();
                                if (settings.soundon)
                                {
                                    audio.PlayOneShot(enginerevsound);
                                }
                                SetCarPlacards();
                            }
                        }
                    }else
                    {
                        if (GUI.Button(garagebuttonRect, new GUIContent(string.Empty, "Garage"), garagebuttonstyle))
                        {
                            touchclicked = false;
                            settings.currentcar = CarCamTarget;
                            SetCarModel();
                            garageButtonBorder = 200;
                            garagebuttonRect = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize * garageButtonSize - floatborder - garageButtonBorder * ratiox,
                                     Screen.height - garagebutton.height * ratiox * guielementsize * garageButtonSize - floatborder,
                                     garagebutton.width * ratiox * guielementsize * garageButtonSize,
                                     garagebutton.height * ratiox * guielementsize * garageButtonSize);
                            settings.levelmenu = false;
                            settings.carmenu = false;
                            settings.controlmenu = false;
                        }
                        if (touchclicked && screencenterarea.Contains(swipeStart))
                        {
                            touchclicked = false;
                            settings.currentcar = CarCamTarget;
                            SetCarModel();
                            garageButtonBorder = 200;
                            garagebuttonRect = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize * garageButtonSize - floatborder - garageButtonBorder * ratiox,
                                     Screen.height - garagebutton.height * ratiox * guielementsize * garageButtonSize - floatborder,
                                     garagebutton.width * ratiox * guielementsize * garageButtonSize,
                                     garagebutton.height * ratiox * guielementsize * garageButtonSize);
                            settings.levelmenu = false;
                            settings.carmenu = false;
                            settings.controlmenu = false;
                        }    
                    }
                }
            }
            // Control menu: there is no purchase here, and any index can be chosen.
            if (settings.controlmenu)
            {
                if (GUI.Button(rightbuttonRect, new GUIContent(string.Empty, "Right"), rightbuttonstyle))
                {
                    touchclicked = false;
                    ControlCamTarget++;
                    if (ControlCamTarget > ControlCameras.Count - 1)
                    {
                        ControlCamTarget = 0;
                    }
                }
                if (swipeX > 150)
                {
                    touchclicked = false;
                    swipeX = 0;
                    touchPhase = 2;
                    ControlCamTarget++;
                    if (ControlCamTarget > ControlCameras.Count - 1)
                    {
                        ControlCamTarget = 0;
                    }
                }
                if (GUI.Button(leftbuttonRect, new GUIContent(string.Empty, "Left"), leftbuttonstyle))
                {
                    touchclicked = false;
                    ControlCamTarget--;
                    if (ControlCamTarget < 0)
                    {
                        ControlCamTarget = ControlCameras.Count - 1;
                    }
                }
                if (swipeX < -150)
                {
                    touchclicked = false;
                    swipeX = 0;
                    touchPhase = 2;
                    ControlCamTarget--;
                    if (ControlCamTarget < 0)
                    {
                        ControlCamTarget = ControlCameras.Count - 1;
                    }
                }
                // A centre tap saves the viewed control scheme to settings.currentcontrol and
                // returns to the main view.
                if (touchclicked && screencenterarea.Contains(swipeStart))
                {
                    touchclicked = false;
                    settings.currentcontrol = ControlCamTarget;
                    garageButtonBorder = 200;
                    garagebuttonRect = new Rect(Screen.width - garagebutton.width * ratiox * guielementsize * garageButtonSize - floatborder - garageButtonBorder * ratiox,
                             Screen.height - garagebutton.height * ratiox * guielementsize * garageButtonSize - floatborder,
                             garagebutton.width * ratiox * guielementsize * garageButtonSize,
                             garagebutton.height * ratiox * guielementsize * garageButtonSize);
                    settings.levelmenu = false;
                    settings.carmenu = false;
                    settings.controlmenu = false;
                }
                // The garage button saves the viewed control scheme as well; leaving this menu
                // always confirms whatever is on screen.
                if (GUI.Button(garagebuttonRect, new GUIContent(string.Empty, "Garage"), garagebuttonstyle))
                {
                    touchclicked = false;
                    settings.currentcontrol = ControlCamTarget;
                    garageButtonBorder = 200;
                    garagebuttonRect = new Rect(Screen.width -  garagebutton.width * ratiox * guielementsize * garageButtonSize - floatborder - garageButtonBorder * ratiox,
                             Screen.height - garagebutton.height * ratiox * guielementsize * garageButtonSize - floatborder,
                             garagebutton.width * ratiox * guielementsize * garageButtonSize,
                             garagebutton.height * ratiox * guielementsize * garageButtonSize);
                    settings.levelmenu = false;
                    settings.carmenu = false;
                    settings.controlmenu = false;
                }
            }

            // Plays the click sound when GUI.changed reports that a control changed during this
            // OnGUI pass, for example a toggle flip.
            if (settings.soundon && GUI.changed)
            {
                audio.PlayOneShot(clicksound);
            }
        }
    }

    /// <summary>
    /// Turns a single touch into either a horizontal drag distance (swipeX) or a tap
    /// (touchclicked); it runs only from Update while a submenu is open.
    /// </summary>
    void processSwipe2()
    {
        // Zero or several touches cancel tracking; swipeX is left unchanged here.
        if (Input.touchCount != 1)
        {
            touchPhase = 0;
            return;
        }
        Touch t0 = Input.touches[0];

        // A new touch records its start point and enables swipeX updates.
        if (t0.phase == TouchPhase.Began)
        {
            swipeStart = t0.position;
            touchPhase = 1;
        }
        // Updates only in phase 1, so once OnGUI has set phase 2 after a step, further movement of
        // the same finger is ignored.
        if (touchPhase == 1)
        {
            // Start x minus current x: a finger moving from x 600 to x 420 gives 180, which
            // exceeds 150, so OnGUI steps to the next entry.
            swipeX = swipeStart.x - t0.position.x;
        }
        // On release the touch counts as a tap only if it moved less than 10 pixels horizontally;
        // vertical movement is not checked.
        if (t0.phase == TouchPhase.Ended)
        {
            touchPhase = 2;
            swipeEnd = t0.position;

            // A tap anywhere plays the click sound, but it is stored as touchclicked only when it
            // began inside the centre area.
            if (Mathf.Abs(swipeEnd.x - swipeStart.x) <10)
            {
                if (screencenterarea.Contains(swipeStart))
                {
                    touchclicked = true;
                }
                if (settings.soundon)
                {
                    audio.PlayOneShot(clicksound);
                }
            }
            // Clearing the drag on release lets Update's lerp pull the nudged camera back to its
            // target pose.
            swipeX = 0;
        }
    }
}
