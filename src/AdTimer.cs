using UnityEngine;

/// <summary>
/// Counts the seconds since the last full-screen ad. timetoshow is set once timer passes
/// showinterval; the menus that show an ad clear it and set timer back to 0.
/// </summary>
public class AdTimer : MonoBehaviour {

    public float timer = 0;
    public float showinterval = 60; // in seconds
    public bool timetoshow = false;

    // Awake is called when the script instance is being loaded.
    public void Awake()
    {
        DontDestroyOnLoad(this);

        if (FindObjectsOfType(GetType()).Length > 1)
        {
            // Existing instance of AdTimer alive
            // Delete this instance and return
            Destroy(gameObject);
            return;
        }
    }

    // Update is called once per frame
    void Update () {
        timer += Time.deltaTime;
        if (timer > showinterval)
        {
            timetoshow = true;
        }
    }
}
