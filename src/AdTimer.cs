using UnityEngine;

/// <summary>
/// Counts the seconds since the last full-screen ad. timetoshow is set once timer passes
/// showinterval; the menus that show an ad clear it and set timer back to 0. It lives on across
/// scenes (dontdestroy keeps one copy of each type).
/// </summary>
public class AdTimer : dontdestroy {

    public float timer = 0;
    public float showinterval = 60; // in seconds
    public bool timetoshow = false;

    // Update is called once per frame
    void Update () {
        timer += Time.deltaTime;
        if (timer > showinterval)
        {
            timetoshow = true;
        }
    }
}
