/*
 * Keeps one persistent object that activates the Google Play Games platform, signs in the local
 * user and reports track times to per-track leaderboards. Start fills gps_level with one
 * leaderboard ID per track, so AddTime needs Start to have run first. A second instance created by
 * a later scene load finds the first and destroys its own object in Awake.
 */
using UnityEngine;
public class LeaderBoards : MonoBehaviour {
	
	public void Awake()
	{
		DontDestroyOnLoad (this);
		if (FindObjectsOfType (GetType ()).Length>1) {
			Destroy (gameObject);
		}

	}
	/// <summary>
	/// Indexed by track minus one, so the 28 slots cover tracks 1 to 28.
	/// </summary>
	private string[] gps_level = new string[28];
	// Use this for initialization
	void Start ()
	{
		GooglePlayGames.PlayGamesPlatform.Activate();
		// The sign-in result is only logged; nothing waits on it or retries.
		Social.localUser.Authenticate ((bool success) => 
		{
			if (success) {
				Debug.Log("User Authenticated");
			}
			return;
		});
		gps_level [0] = "LEADERBOARD_ID_01";
		gps_level [1] = "LEADERBOARD_ID_02";
		gps_level [2] = "LEADERBOARD_ID_03";
		gps_level [3] = "LEADERBOARD_ID_04";
		gps_level [4] = "LEADERBOARD_ID_05";
		gps_level [5] = "LEADERBOARD_ID_06";
		gps_level [6] = "LEADERBOARD_ID_07";
		gps_level [7] = "LEADERBOARD_ID_08";
		gps_level [8] = "LEADERBOARD_ID_09";
		gps_level [9] = "LEADERBOARD_ID_10";
		gps_level [10] = "LEADERBOARD_ID_11";
		gps_level [11] = "LEADERBOARD_ID_12";
		gps_level [12] = "LEADERBOARD_ID_13";
		gps_level [13] = "LEADERBOARD_ID_14";
		gps_level [14] = "LEADERBOARD_ID_15";
		gps_level [15] = "LEADERBOARD_ID_16";
		gps_level [16] = "LEADERBOARD_ID_17";
		gps_level [17] = "LEADERBOARD_ID_18";
		gps_level [18] = "LEADERBOARD_ID_19";
		gps_level [19] = "LEADERBOARD_ID_20";
		gps_level [20] = "LEADERBOARD_ID_21";
		gps_level [21] = "LEADERBOARD_ID_22";
		gps_level [22] = "LEADERBOARD_ID_23";
		gps_level [23] = "LEADERBOARD_ID_24";
		gps_level [24] = "LEADERBOARD_ID_25";
		gps_level [25] = "LEADERBOARD_ID_26";
		gps_level [26] = "LEADERBOARD_ID_27";
		gps_level [27] = "LEADERBOARD_ID_28";




	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowLeaderboards()
	{
		Social.ShowLeaderboardUI();
	}

	public void AddTime(long time,int track)
	{
		
		// track is 1-based, so track 1 reports to gps_level[0]; time is sent as the raw score
		// value.
		Social.ReportScore(time, gps_level[track-1] , (bool success) => {
			if (success) {
				Debug.Log("Time added to Track: "+track+ " Time:"+time.ToString());
			}
			else
			{
				Debug.Log("AddTime error..."+track);
			}
			return;
		});
		
	}
}
