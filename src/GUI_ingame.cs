/*
 * In-game HUD for a driving level, built on Unity's immediate-mode GUI. Start looks up helper
 * objects by tag, loads this scene's saved best time and computes every screen rect from a
 * 2048-pixel-wide reference layout. Update runs the race timer while `start` is set, shows a
 * one-time start ad and the banner to non-purchasers, plays sounds and grants coins. FixedUpdate
 * captures the win time once and stores it if it beats the best. OnGUI draws the timer, controls
 * and pause, fail and win panels; it also raises the flags that Update turns into coin rewards.
 * This class sets only `win` and `pause` itself; `start` and `failed` are only read here.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class GUI_ingame : MonoBehaviour {

	/// <summary>
	/// Latch that lets the start-ad logic in Update fire at most once per scene load, whichever ad
	/// network is used.
	/// </summary>
	private bool showedStartAd = false;

	/// <summary>
	/// Seconds since the scene began; it stops growing once it passes 3, which is enough for the
	/// 2-second start-ad window in Update.
	/// </summary>
	private float starttimer = 0;

	private Settings settings;
	private Purchases purchases;
	private AdTimer adtimer;
	private GoogleMobileAdsScript admob;
	private LeaderBoards leaderboards = null;
	/// <summary>
	/// Public, but Start overwrites it whenever an object tagged "Coins" exists.
	/// </summary>
	public coinscomp coinscomponent;

	//sounds
	private bool cashiersoundplay = false;
	/// <summary>
	/// Each "played" flag latches its action so it runs once even though its trigger flag stays
	/// true on every frame.
	/// </summary>
	private bool cashiersoundplayed = false;
	private bool failsoundplayed = false;
	private bool recordcashiersoundplay = false;
	private bool recordcashiersoundplayed = false;
	/// <summary>
	/// Set by FixedUpdate only when a new best time was written to PlayerPrefs.
	/// </summary>
	private bool timesaved = false;
	public AudioClip clicksound;
	public AudioClip cashiersound;
	public AudioClip failsound;

	public Texture2D timebg;
	public Texture2D pausebutton;
	public Texture2D steerwheel;
	public Texture2D breakpedal;
	public Texture2D gaspedal;
	
	public Texture2D steerleft;
	public Texture2D steerright;
	public Texture2D steerlefttap;
	public Texture2D steerrighttap;
	
	public Texture2D  garagebutton;
	public Texture2D  retrybutton;
	public Texture2D  resumebutton;
	
	public Texture2D  musicbutton;
	public Texture2D  soundbutton;
	public Texture2D pausebackground;
	public Texture2D guispaces;
	
	public Texture2D  endpanel;
	public Texture2D  nextbutton;
	
	public float gaspedalborderx;
	public float breakpedalborderx;
	
	/// <summary>
	/// Rotation in degrees that OnGUI applies to the wheel texture around steerwheelPivot; this
	/// class only reads it.
	/// </summary>
	public float steerangle = 0;

	/// <summary>
	/// guifloatborder scaled to the screen; on a 1024-pixel-wide screen 5 * 1024 / 2048 gives a
	/// 2.5-pixel margin.
	/// </summary>
	private float floatborder;

	public GUIStyle wintitletextstyle;
	public GUIStyle timertextstyle;
	public GUIStyle newrecordtextstyle;
	public GUIStyle wintextstyle;
	public GUIStyle garagebuttonstyle;
	public GUIStyle retrybuttonstyle;
	public GUIStyle resumebuttonstyle;
	public GUIStyle nextbuttonstyle;
	public GUIStyle pausebuttonstyle;
	public GUIStyle soundbuttonstyle;
	public GUIStyle musicbuttonstyle;
	public GUIStyle shadowbuttonstyle;
	
	public Rect touchgas;
	public Rect touchbreak;
	/// <summary>
	/// Start sets touchwheel for control schemes 0 and 1 and for the no-settings layout; touchgas
	/// and touchbreak are never assigned in this class.
	/// </summary>
	public Rect touchwheel;
	
	public Rect steerleftRect;
	public Rect steerlefttouchRect;
	
	public Rect steerrightRect;
	public Rect steerrighttouchRect;
	
	private Rect nextbuttonRect;
	
	private Rect endpanelRect;
	private Rect endpanelTitleRect;
	private Rect endpanelBestRect;
	
	private Rect timebgRect;
	private Rect besttimebgRect;
	private Rect timebgRectWin;
	private Rect pausebuttonRect;
	private Rect steerwheelRect;
	private Rect garagebuttRect;
	private Rect retrybuttRect;
	private Rect resumebuttRect;
	private Rect musicbuttRect;
	private Rect soundbuttRect;
	private Rect pausebackgrRect;
	private Rect garagebuttwinRect;
	private Rect retrybuttwinRect;
	
	private Rect timebgRectBest;
	private Rect timebgRectWinR;
	
	private Rect garagebuttRectfail;
	private Rect retrybuttRectfail;


	/// <summary>
	/// Bottom-centre of the wheel's screen area, so rotation turns the half-visible wheel about the
	/// screen edge.
	/// </summary>
	public Vector2 steerwheelPivot;
	/// <summary>
	/// Horizontal line at the pedals' bottom edge; both pedals scale vertically about it, so they
	/// shrink toward the bottom.
	/// </summary>
	private Vector2 gaspedalPivot;
	
	public Rect gaspedalRect;
	public Rect breakpedalRect;
	/// <summary>
	/// Each scale eases toward its target in OnGUI, giving a brief press animation instead of a
	/// jump.
	/// </summary>
	private float gaspedalscale = 1.0f;
	private float gaspedalscaletarget = 1.0f;
	private float breakpedalscale = 1.0f;
	private float breakpedalscaletarget = 1.0f;

	public bool win = false;
	public bool start = false;
	public bool pause = false;
	public bool failed = false;
	
	/// <summary>
	/// Uses scaled delta time, so a pause with timeScale 0 freezes it.
	/// </summary>
	private float currentTimer = 0.0f;
	/// <summary>
	/// Zero means the finish time has not been captured yet; FixedUpdate sets it once after `win`
	/// becomes true.
	/// </summary>
	private float winTime = 0.0f;
	/// <summary>
	/// Zero means no saved record, which is also what PlayerPrefs.GetFloat returns for a missing
	/// key.
	/// </summary>
	private float bestTime = 0;
	/// <summary>
	/// Scene build index on which the win panel hides the Next button.
	/// </summary>
	private int currentMaxLevels = 24;
	private CarController carcontroller;
	/// <summary>
	/// Scale from the reference width to the real screen, e.g. 1024 / 2048 = 0.5; every texture
	/// size is multiplied by it.
	/// </summary>
	float ratiox;
	
	/// <summary>
	/// Multiplies the size of the driving controls and the time boxes; the pause and end panels and
	/// their buttons ignore it.
	/// </summary>
	public float guielementsize = 1.0f;
	public float guifloatborder = 5.0f;

	/// <summary>
	/// Vertical gap, in reference pixels, between the top of the time box and the best-time box
	/// below it.
	/// </summary>
	private float besttimebgborder = 100.0f;
	/// <summary>
	/// Shown until Start finds a saved best time and replaces it.
	/// </summary>
	private string besttimerFormatted = "BEST: --:--:---";

	private float besttimebordery = 50.0f;
	private float wintitletextborder = 100.0f;

	private float native_width = 2048;

	/// <summary>
	/// Drives hiding the banner partway through a race; bannerperiod set to 0 disables that logic
	/// for the rest of the scene.
	/// </summary>
	private float bannertimer = 0;
	private float bannerperiod = 8.0f; //in seconds
	private bool isBannerHided = false;

	/// <summary>
	/// Ensures the finish time goes to the leaderboard once, even though the win panel is drawn
	/// every frame.
	/// </summary>
	private bool leaderboardposted = false;

	// Use this for initialization
	void Start () {

		Debug.Log ("Loaded level:" + Application.loadedLevel);

		// Each lookup is optional and leaves its field null when the tag is missing; later code
		// checks these fields for null before using them.
		if(GameObject.FindGameObjectWithTag("AdTimer")){
			adtimer = GameObject.FindGameObjectWithTag("AdTimer").GetComponent<AdTimer>();
		}
		else{
			Debug.Log ("No ad timer");		
		}

		// if we have the settings object
		if(GameObject.FindGameObjectWithTag("Settings")){
			settings = GameObject.FindGameObjectWithTag("Settings").GetComponent<Settings>();
			purchases = GameObject.FindGameObjectWithTag("Settings").GetComponent<Purchases>();
		}
		else{
			Debug.Log ("No Settings object");		
		}
		
		//find coins
		if(GameObject.FindGameObjectWithTag("Coins")){
			coinscomponent = GameObject.FindGameObjectWithTag("Coins").GetComponent<coinscomp>();
		}
		else{
			Debug.Log ("No coins");		
		}

		// get admob object
		if(GameObject.FindGameObjectWithTag("AdMob")){
			admob = GameObject.FindGameObjectWithTag("AdMob").GetComponent<GoogleMobileAdsScript>();
		}
		else{
			Debug.Log ("No AdMob");		
		}
		
		bannertimer = 0;

		// we should find leaderboards
		if(GameObject.FindGameObjectWithTag("LeaderBoards")){
			leaderboards = GameObject.FindGameObjectWithTag("LeaderBoards").GetComponent<LeaderBoards>();
		}
		else{
			Debug.Log ("No leaderboards");		
		}

		// set current level
		// indexing of levels starts at 1
		// but indexing of levels in settings
		// starts at 0
		if(settings != null)
		{
			// E.g. scene index 3 becomes currentlevel 2.
			settings.currentlevel = Application.loadedLevel - 1;
		}

		//get any saved best time
		bestTime = PlayerPrefs.GetFloat(Application.loadedLevelName);

		Debug.Log ("Level index: " + Application.loadedLevel);

		Debug.Log (Application.loadedLevelName + " Best time:" + bestTime);
		
		// Not guarded: an object tagged "Player" with a CarController must exist, because OnGUI
		// reads its touch flags every frame.
		carcontroller = GameObject.FindGameObjectWithTag("Player").GetComponent<CarController>();
		
		// native_width is a float, so this is float division and does not truncate to 0.
		ratiox = Screen.width/native_width;
		floatborder = Screen.width*guifloatborder/native_width;
		
		// if we have the settings object
		if(settings != null)
		{
			// Scheme 0: wheel on the left half, pedals at the bottom right with gas flush to the
			// right edge and brake just left of it. With a 1024-pixel screen and a 200-pixel gas
			// texture at size 1, the gas is 100 wide at x = 924 and the brake ends at x = 924.
			if (settings.currentcontrol == 0) {
				touchwheel = new Rect(0, 0, Screen.width / 2, Screen.height);
				
				// The pedals sit flush to floatborder at any guielementsize.
				gaspedalRect = new Rect (Screen.width - gaspedal.width * ratiox * guielementsize, 
				                          Screen.height - floatborder - gaspedal.height * ratiox * guielementsize, 
				                          gaspedal.width * ratiox * guielementsize,
				                          gaspedal.height * ratiox * guielementsize);
				
				gaspedalPivot = new Vector2 (0, Screen.height - floatborder);
				
				breakpedalRect = new Rect (Screen.width - gaspedal.width * ratiox * guielementsize
				                           - breakpedal.width * ratiox * guielementsize,
				                           Screen.height - floatborder - breakpedal.height * ratiox * guielementsize, 
				                           breakpedal.width * ratiox * guielementsize,
				                           breakpedal.height * ratiox * guielementsize);
				
				// Centred at a quarter of the width with its vertical centre on the bottom edge,
				// so only the upper half of the wheel is on screen.
				steerwheelRect = new Rect (Screen.width / 4f - steerwheel.width / 2f * ratiox * guielementsize, 
				                           Screen.height - steerwheel.height / 2f * ratiox * guielementsize, 
				                           steerwheel.width * ratiox * guielementsize,
				                           steerwheel.height * ratiox * guielementsize);
				
				steerwheelPivot = new Vector2 (Screen.width / 4f, Screen.height);
			} else if (settings.currentcontrol == 1) {
				
				// Scheme 1 mirrors scheme 0: the wheel touch area starts at the middle of the
				// screen, and the pedals sit at the bottom left with the brake at x = 0 and the
				// gas right after it.
				touchwheel = new Rect (Screen.width / 2, 0, Screen.width, Screen.height);
				
				gaspedalRect = new Rect (breakpedal.width * ratiox * guielementsize, 
				                         Screen.height - floatborder - gaspedal.height * ratiox * guielementsize, 
				                         gaspedal.width * ratiox * guielementsize,
				                         gaspedal.height * ratiox * guielementsize);
				
				gaspedalPivot = new Vector2 (0, Screen.height - floatborder);
				
				breakpedalRect = new Rect (0, Screen.height - floatborder - breakpedal.height * ratiox * guielementsize, 
				                           breakpedal.width * ratiox * guielementsize,
				                           breakpedal.height * ratiox * guielementsize);
				
				steerwheelRect = new Rect (Screen.width / 4f * 3f - steerwheel.width / 2f * ratiox * guielementsize, 
				                           Screen.height - steerwheel.height / 2f * ratiox * guielementsize, 
				                           steerwheel.width * ratiox * guielementsize,
				                           steerwheel.height * ratiox * guielementsize);
				
				steerwheelPivot = new Vector2 (Screen.width / 4f * 3f, Screen.height);
			} else if (settings.currentcontrol == 2) {
				
				// Scheme 2 replaces the wheel with left and right arrows centred at 1/8 and 3/8 of
				// the width; each has a touch zone one quarter wide covering the bottom half.
				// steerwheelRect stays unset because OnGUI draws arrows for schemes 2 and up.
				steerleftRect = new Rect (Screen.width / 8f - steerleft.width * ratiox * guielementsize / 2,
				                          Screen.height - steerleft.height * ratiox * guielementsize - floatborder,
				                          steerleft.width * ratiox * guielementsize, 
				                          steerleft.height * ratiox * guielementsize);
				
				steerrightRect = new Rect (Screen.width / 8f * 3f - steerright.width * ratiox * guielementsize / 2,
				                           Screen.height - steerright.height * ratiox * guielementsize - floatborder, 
				                           steerright.width * ratiox * guielementsize,
				                           steerright.height * ratiox * guielementsize);
				
				steerlefttouchRect = new Rect (0, Screen.height / 2f, Screen.width / 4f, Screen.height / 2f);
				
				steerrighttouchRect = new Rect (Screen.width / 4f, Screen.height / 2f, Screen.width / 4f, Screen.height / 2f);
				
				gaspedalRect = new Rect (Screen.width - gaspedal.width * ratiox * guielementsize, 
				                         Screen.height - floatborder - gaspedal.height * ratiox * guielementsize, 
				                         gaspedal.width * ratiox * guielementsize,
				                         gaspedal.height * ratiox * guielementsize);
				
				gaspedalPivot = new Vector2 (0, Screen.height - floatborder);
				
				breakpedalRect = new Rect (Screen.width - gaspedal.width * ratiox * guielementsize 
				                           - breakpedal.width * ratiox * guielementsize,
				                           Screen.height - floatborder - breakpedal.height * ratiox * guielementsize, 
				                           breakpedal.width * ratiox * guielementsize,
				                           breakpedal.height * ratiox * guielementsize);
				
			} else if (settings.currentcontrol == 3) {
				
				// Scheme 3 mirrors scheme 2: arrows at 5/8 and 7/8 of the width, touch zones in
				// the right half, and pedals at the bottom left.
				steerleftRect = new Rect (Screen.width / 8f * 5f - steerleft.width * ratiox * guielementsize / 2,
				                          Screen.height - steerleft.height * ratiox * guielementsize - floatborder,
				                          steerleft.width * ratiox * guielementsize, 
				                          steerleft.height * ratiox * guielementsize);
				
				steerrightRect = new Rect ((Screen.width / 8f) * 7f - steerright.width * ratiox * guielementsize / 2, 
				                           Screen.height - steerright.height * ratiox * guielementsize - floatborder, 
				                           steerright.width * ratiox * guielementsize,
				                           steerright.height * ratiox * guielementsize);
				
				steerlefttouchRect = new Rect (Screen.width / 2f, Screen.height / 2f, Screen.width / 4f, Screen.height / 2f);
				
				steerrighttouchRect = new Rect (Screen.width - Screen.width / 4f, Screen.height / 2f, 
				                                Screen.width / 4f, Screen.height / 2f);
				
				gaspedalRect = new Rect (breakpedal.width * ratiox * guielementsize, 
				                         Screen.height - floatborder - gaspedal.height * ratiox * guielementsize, 
				                         gaspedal.width * ratiox * guielementsize,
				                         gaspedal.height * ratiox * guielementsize);
				
				gaspedalPivot = new Vector2 (0, Screen.height - floatborder);
				
				breakpedalRect = new Rect (0, Screen.height - floatborder - breakpedal.height * ratiox * guielementsize,
				                           breakpedal.width * ratiox * guielementsize,
				                           breakpedal.height * ratiox * guielementsize);
			}
		} else {
			
			// Without a Settings object the layout matches scheme 0, and OnGUI draws the wheel in
			// that case too.
			touchwheel = new Rect (0, 0, Screen.width / 2, Screen.height);
			
			gaspedalRect = new Rect (Screen.width - gaspedal.width * ratiox * guielementsize, 
			                         Screen.height - floatborder - gaspedal.height * ratiox * guielementsize, 
			                         gaspedal.width * ratiox * guielementsize,
			                         gaspedal.height * ratiox * guielementsize);
			
			gaspedalPivot = new Vector2 (0, Screen.height - floatborder);
			
			breakpedalRect = new Rect (Screen.width - gaspedal.width * ratiox * guielementsize
			                           - breakpedal.width * ratiox * guielementsize,
			                           Screen.height - floatborder - breakpedal.height * ratiox * guielementsize, 
			                           breakpedal.width * ratiox * guielementsize,
			                           breakpedal.height * ratiox * guielementsize);
			
			steerwheelRect = new Rect (Screen.width / 4f - steerwheel.width / 2f * ratiox * guielementsize, 
			                           Screen.height - steerwheel.height / 2f * ratiox * guielementsize, 
			                           steerwheel.width * ratiox * guielementsize,
			                           steerwheel.height * ratiox * guielementsize);
			
			steerwheelPivot = new Vector2 (Screen.width / 4f, Screen.height);
		}
		
		//all buttons controlls set
		
		timebgRect = new Rect(floatborder,
		                      floatborder, 
		                      timebg.width*ratiox*guielementsize,
		                      timebg.height*ratiox*guielementsize);

		// Same size as the time box, placed besttimebgborder * ratiox lower.
		besttimebgRect = new Rect(floatborder,
		                          floatborder + besttimebgborder*ratiox, 
		                          timebg.width*ratiox*guielementsize,
		                          timebg.height*ratiox*guielementsize);
		
		//create overlay menu
		pausebuttonRect = new Rect(Screen.width - floatborder - pausebutton.width*ratiox*guielementsize,
		                           floatborder, 
		                           pausebutton.width*ratiox*guielementsize,
		                           pausebutton.height*ratiox*guielementsize);
		
		//calc pausebkg rect
		pausebackgrRect = new Rect(Screen.width/2f - pausebackground.width*ratiox/2,
		                           Screen.height/2f - pausebackground.height*ratiox/2, 
		                           pausebackground.width*ratiox,
		                           pausebackground.height*ratiox);
		
		//endbkg rect
		endpanelRect = new Rect(Screen.width/2f - endpanel.width*ratiox/2,
		                           (Screen.height/2f - endpanel.height*ratiox) , 
		                           endpanel.width*ratiox,
		                           endpanel.height*ratiox);

		// Same rect moved down by a border, so labels drawn in it start below the panel's top
		// edge.
		endpanelTitleRect = new Rect(Screen.width/2f - endpanel.width*ratiox/2,
		                        (Screen.height/2f - endpanel.height*ratiox) + wintitletextborder*ratiox, 
		                        endpanel.width*ratiox,
		                        endpanel.height*ratiox);

		endpanelBestRect = new Rect(Screen.width/2f - endpanel.width*ratiox/2,
		                             (Screen.height/2f - endpanel.height*ratiox) + besttimebordery*ratiox, 
		                             endpanel.width*ratiox,
		                             endpanel.height*ratiox);
		
		//3 variants of retry button
		retrybuttRect = new Rect(Screen.width/2f - retrybutton.width*ratiox/2,
		                         Screen.height/2f - retrybutton.height*ratiox/2, 
		                         retrybutton.width*ratiox,
		                         retrybutton.height*ratiox);
		
		// Fail row has only two buttons: garage ends at the screen centre and retry starts there.
		retrybuttRectfail = new Rect(Screen.width/2f, 
		                             Screen.height/2f - retrybutton.height*ratiox/2, 
		                             retrybutton.width*ratiox,
		                             retrybutton.height*ratiox);
		
		// Win row uses the same horizontal slots as the pause row (garage, retry, next) but its
		// top is at the screen centre.
		retrybuttwinRect = new Rect(Screen.width/2f - retrybutton.width*ratiox/2,
		                            Screen.height/2f, 
		                            retrybutton.width*ratiox,
		                            retrybutton.height*ratiox);
		
		//3 variants of garage button
		garagebuttRect = new Rect(Screen.width/2f - garagebutton.width*1.5f*ratiox,
		                          Screen.height/2f - garagebutton.height*ratiox/2, 
		                          garagebutton.width*ratiox,
		                          garagebutton.height*ratiox);
		
		garagebuttRectfail = new Rect(Screen.width/2f - garagebutton.width*ratiox,
		                              Screen.height/2f - garagebutton.height*ratiox/2, 
		                              garagebutton.width*ratiox,
		                              garagebutton.height*ratiox);
		
		garagebuttwinRect = new Rect(Screen.width/2f - garagebutton.width*1.5f*ratiox,
		                             Screen.height/2f, 
		                             garagebutton.width*ratiox,
		                             garagebutton.height*ratiox);
		
		resumebuttRect = new Rect(Screen.width/2f + resumebutton.width*ratiox/2,
		                          Screen.height/2f - resumebutton.height*ratiox/2, 
		                          resumebutton.width*ratiox,
		                          resumebutton.height*ratiox);

		nextbuttonRect = new Rect(Screen.width/2f + nextbutton.width*ratiox/2,
		                         	Screen.height/2f, 
		                         	nextbutton.width*ratiox,
		                         	nextbutton.height*ratiox);

		// if we have best time, we should show it
		if(bestTime != 0)
		{
			TimeSpan tsBest;
			tsBest = TimeSpan.FromSeconds(bestTime);
			
			besttimerFormatted = "BEST: " + string.Format ("{0:00}:{1:00}:{2:000}", 
			                                               tsBest.Minutes,
			                                               tsBest.Seconds,
			                                               tsBest.Milliseconds);

		}
	}

	// Update is called once per frame
	void Update () {

		// it's a cheat win button
		if(Input.GetKeyDown(KeyCode.Q))
		{
			win = true;
		}

		// update timers
		if(starttimer < 3.0f){starttimer += Time.deltaTime;}

		// very first start ad calculations
		if (purchases != null && !purchases.purchased && adtimer != null && starttimer < 2.0f) {	

			if (Advertisement.isReady ("defaultVideoAndPictureZone") && !showedStartAd && adtimer.timetoshow) {
				Debug.Log ("Showing ad");
				
				showedStartAd = true;
				
				adtimer.timetoshow = false;
				adtimer.timer = 0;
				
				// The pause option asks Unity Ads to pause the game while the video plays.
				Advertisement.Show ("defaultVideoAndPictureZone", new ShowOptions {
						pause = true, 
						resultCallback = null
				});

			}

			// Fallback to a Google interstitial when the Unity video is not ready. It resets
			// adtimer the same way, so it shows once.
			if (adtimer.timetoshow && !Advertisement.isReady ("defaultVideoAndPictureZone") && !showedStartAd ) {
				
				
					Debug.Log ("Showing google interstitial");
				
				if (admob != null)
					admob.ShowInterstitialAd();
				showedStartAd = true;
				adtimer.timetoshow = false;
				adtimer.timer = 0;
			} 

		}

		// The timer runs only while the public `start` flag is true.
		if (start) {
			currentTimer += Time.deltaTime;
		}

		// bottom banner process
		// we should show banner on appearance of end panel, and hide it after some time
		if (purchases != null && !purchases.purchased && admob != null) {

			// Once currentTimer passes 8 seconds, the banner is hidden once; on a win it is shown
			// again and bannerperiod is set to 0, which turns this block off for the rest of the
			// scene.
			if (bannerperiod > 0.0f) {

								if (currentTimer > bannerperiod && !isBannerHided && !win) {

										admob.HideBanner ();
										isBannerHided = true;
			
										Debug.Log ("HideBanner");
								}

								if (win && isBannerHided) {

										admob.ShowBanner ();
										isBannerHided = false;
										bannerperiod = 0.0f;

										Debug.Log ("ShowBanner");
								}
						}
				}

		// if we have the settings object
		// this is sound
		if(cashiersoundplay && !cashiersoundplayed && !audio.isPlaying)
		{
			if(settings != null && settings.soundon)
				audio.PlayOneShot(cashiersound);
			// The finish coins are granted whatever the sound setting. coinscomponent is looked up
			// by tag in Start and may be null if no "Coins" object exists.
			if(coinscomponent != null)
				coinscomponent.AddCoins(50);
			cashiersoundplayed = true;
		}

		// With sound off the latch is never set, but nothing else happens here, so the branch just
		// stays idle.
		if(settings != null && settings.soundon && failed && !failsoundplayed && !audio.isPlaying)
		{
			audio.PlayOneShot(failsound);
			failsoundplayed = true;
		}

		// Extra 50 coins, once, when OnGUI shows a new record, so a record finish earns 100 coins
		// in all.
		if(recordcashiersoundplay && !recordcashiersoundplayed)
		{
			if(coinscomponent != null)
				coinscomponent.AddCoins(50);
			recordcashiersoundplayed = true;
		}

	}

	void FixedUpdate()
	{
		// calculate win condition here only
		if(!timesaved && win && winTime == 0.0f)
		{
			winTime = currentTimer;
			
			if(winTime < bestTime || bestTime == 0)
			{
				PlayerPrefs.SetFloat (Application.loadedLevelName,winTime);
	
				timesaved = true;
			}
		}
		
	}

	// Gui code
	void OnGUI () {
		
		// The time boxes stay visible while paused and are replaced by the panels on a win or a
		// failure.
		if(!win && !failed)
		{
			GUI.DrawTexture(timebgRect, timebg);
			GUI.DrawTexture(besttimebgRect, timebg);

			TimeSpan ts;
			ts = TimeSpan.FromSeconds(currentTimer);
			
			string currenttimer = "TIME: " + string.Format ("{0:00}:{1:00}:{2:000}", 
			                                                ts.Minutes,
			                                                ts.Seconds, 
			                                                ts.Milliseconds);
			
			// Font size follows the screen: 40 at the reference width, 20 on a 1024-pixel screen.
			timertextstyle.fontSize = (int)(ratiox*40.0f);
			GUI.Label(timebgRect, new GUIContent(currenttimer),
			          timertextstyle);
			
			GUI.Label(besttimebgRect, new GUIContent(besttimerFormatted),
			          timertextstyle);
		}
		
		
		// Driving controls are hidden while paused, which also keeps the pause button from
		// appearing twice.
		if(!pause && !win && !failed)
		{

			if (GUI.Button(pausebuttonRect,new GUIContent("","Pause"), pausebuttonstyle))
			{
				pause = true;
				// Setting timeScale to 0 stops physics and the scaled timers; every button that
				// leaves the pause restores it to 1.
				Time.timeScale = 0.0f;
			}

			// A pressed pedal eases toward 90 percent height.
			if (carcontroller.touchgas) {
				gaspedalscaletarget = 0.9f;
			} else {
				gaspedalscaletarget = 1.0f;
			}

			if (carcontroller.touchbreak) {
				breakpedalscaletarget = 0.9f;
			} else {
				breakpedalscaletarget = 1.0f;
			}

			// OnGUI runs for several events per frame, so this easing step is applied more than
			// once per rendered frame.
			gaspedalscale = Mathf.Lerp (gaspedalscale,gaspedalscaletarget,Time.deltaTime*4);
			breakpedalscale = Mathf.Lerp (breakpedalscale,breakpedalscaletarget,Time.deltaTime*4);				
			//back it as matrix
			Matrix4x4 saveMatrixgas = GUI.matrix;
			// ScaleAroundPivot changes GUI.matrix, so it is saved first and restored after
			// drawing; otherwise the scale would carry over to everything drawn later.
			GUIUtility.ScaleAroundPivot(new Vector2(1, gaspedalscale), gaspedalPivot);
			
			GUI.DrawTexture(gaspedalRect,gaspedal);
			
			GUI.matrix = saveMatrixgas;
			
			Matrix4x4 saveMatrixbreak = GUI.matrix;
			// The brake uses gaspedalPivot as well; both pedals share the same bottom line, so the
			// effect is the same.
			GUIUtility.ScaleAroundPivot(new Vector2(1, breakpedalscale), gaspedalPivot);
			
			GUI.DrawTexture(breakpedalRect,breakpedal);
			
			GUI.matrix = saveMatrixbreak;			
			
			//if we have settings or not
			if(settings != null)
			{
				// this is a simple wheel
				if(settings.currentcontrol < 2) {
					
					//back it as matrix
					Matrix4x4 saveMatrixdial = GUI.matrix;
					GUIUtility.RotateAroundPivot(steerangle, steerwheelPivot);
					
					GUI.DrawTexture(steerwheelRect,steerwheel);
					
					GUI.matrix = saveMatrixdial;
				}
				else
				{
					
					if(carcontroller.touchsteerleft){
						GUI.DrawTexture(steerleftRect,steerlefttap);
					}
					else
					{
						GUI.DrawTexture(steerleftRect,steerleft);
					}
					
					if(carcontroller.touchsteerright){
						GUI.DrawTexture(steerrightRect,steerrighttap);
					}
					else
					{
						GUI.DrawTexture(steerrightRect,steerright);
					}
				}
			}
			else{
				
				//back it as matrix
				Matrix4x4 saveMatrixdial = GUI.matrix;
				GUIUtility.RotateAroundPivot(steerangle, steerwheelPivot);
				
				GUI.DrawTexture(steerwheelRect,steerwheel);
				
				GUI.matrix = saveMatrixdial;
			}
			
		}
		
		//back - menu
		if(pause && !win && !failed)
		{
			// timeScale persists across scene loads, so each button restores it to 1 before
			// loading the next scene.
			GUI.DrawTexture(pausebackgrRect,pausebackground);
			
			if (GUI.Button(garagebuttRect,new GUIContent("","Garage"), garagebuttonstyle))
			{
				
				// Re-shows the banner and disables the hide timer before going to the garage.
				if (admob != null)
					admob.ShowBanner ();
				isBannerHided = false;
				bannerperiod = 0.0f;

				pause = false;
				Time.timeScale = 1;
				Application.LoadLevel("garage");
				
			}
			
			if (GUI.Button(retrybuttRect, new GUIContent("","Retry"),retrybuttonstyle))
			{
				pause = false;
				Time.timeScale = 1;
				
					// Retry reloads the current scene by name, which resets all of this
					// component's state.
					Application.LoadLevel(Application.loadedLevelName);
				
			}

			if (GUI.Button(resumebuttRect, new GUIContent("","Resume"),resumebuttonstyle))
			{
				pause = false;
				Time.timeScale = 1;
				
			}
			
		}
		
		// Checked independently of pause, so a failure shows its two-button panel even if the game
		// was paused.
		if(failed)
		{
			GUI.DrawTexture(pausebackgrRect,pausebackground);
			
			if (GUI.Button(garagebuttRectfail,new GUIContent("","Garage"), garagebuttonstyle))
			{
				if (admob != null)
					admob.ShowBanner ();
				isBannerHided = false;
				bannerperiod = 0.0f;

				Time.timeScale = 1;
					Application.LoadLevel("garage");

			}
			
			if (GUI.Button(retrybuttRectfail, new GUIContent("","Retry"), retrybuttonstyle))
			{
				pause = false;
				Time.timeScale = 1;
				
					Application.LoadLevel(Application.loadedLevelName);
				
			}
			
		}
		
		//win - menu
		if(win)
		{
			// Raised on every win frame; Update latches it so the coin reward runs once.
			cashiersoundplay = true;
			
			GUI.DrawTexture(pausebackgrRect, pausebackground);

			GUI.DrawTexture(endpanelRect, endpanel);

			wintitletextstyle.fontSize = (int)(ratiox*60.0f); 
			GUI.Label(endpanelTitleRect, new GUIContent("TIME:"),
			          wintitletextstyle);
			
			// Until FixedUpdate captures winTime, only the panel, the title and the buttons are
			// drawn.
			if(winTime != 0)
			{

				TimeSpan ts;
				ts = TimeSpan.FromSeconds(winTime);

				// send current leaderboards
				if(!leaderboardposted)
				{
					// E.g. 83.456 s gives 60000 + 23000 + 456 = 83456 ms; unlike
					// TotalMilliseconds, this sum leaves out whole hours.
					long minute = (long)ts.Minutes * 60 * 1000;
					long seconds = (long)ts.Seconds * 1000;
					long milliseconds = ts.Milliseconds;

					long currenttime = minute + seconds + milliseconds;
					long totaltime = (long)ts.TotalMilliseconds;

					Debug.Log("Sending leaderboards: " + currenttime.ToString());
					Debug.Log("Other format: " + totaltime.ToString());

					if(leaderboards != null)
						leaderboards.AddTime(currenttime,Application.loadedLevel);

					leaderboardposted = true;

				}

				// Compares against the best time loaded in Start, so the result stays "new record"
				// after FixedUpdate has saved the new time.
				if(winTime < bestTime || bestTime == 0)
				{
					string truewintimerFormatted = "NEW RECORD: " + string.Format ("{0:00}:{1:00}:{2:000}",
					                                                               ts.Minutes, ts.Seconds, ts.Milliseconds);
					
					newrecordtextstyle.fontSize = (int)(ratiox*45.0f); 
					// Triggers the one-time record coin bonus in Update.
					recordcashiersoundplay = true;
					
					GUI.Label(endpanelRect, new GUIContent(truewintimerFormatted),
					          newrecordtextstyle);
				}
				else
				{
					string falsewintimerFormatted = "CURRENT: " + string.Format ("{0:00}:{1:00}:{2:000}",
					                                                            ts.Minutes, ts.Seconds, ts.Milliseconds);
					
					wintextstyle.fontSize = (int)(ratiox*50.0f);
					GUI.Label(endpanelRect, new GUIContent(falsewintimerFormatted),
					          wintextstyle);
						

					GUI.Label(endpanelBestRect, new GUIContent(besttimerFormatted),
				          wintextstyle);
					
				}
			
			}
			
			//reuse buttons
			if (GUI.Button(garagebuttwinRect,new GUIContent("","Garage"), garagebuttonstyle))
			{
				pause = false;
				win = false;
				Time.timeScale = 1;
				
				Application.LoadLevel("garage");
			}


			if (GUI.Button(retrybuttwinRect, new GUIContent("","Retry"), retrybuttonstyle))
			{
				pause = false;
				win = false;
				Time.timeScale = 1;
				
				Application.LoadLevel(Application.loadedLevelName);
				
			}


			// No Next button on scene index 24; any other scene offers the next build index.
			if(Application.loadedLevel != currentMaxLevels)
			{
			if (GUI.Button(nextbuttonRect, new GUIContent("","Next"), nextbuttonstyle))
			{
				pause = false;
				win = false;
				Time.timeScale = 1;
				
				Application.LoadLevel(Application.loadedLevel+1);
				
			}

			}
			
		}

		//click sound
		if(settings != null && settings.soundon && GUI.changed)
		{
			audio.PlayOneShot(clicksound);
		}
	}

}
