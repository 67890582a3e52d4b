/*
 * Detects single-finger swipes and shows debug text. processSwipe2 records where a touch began and
 * ended, and Update turns a finished touch into a direction label. touchPhase passes state between
 * them: 0 is idle, 1 means a touch has begun, and 2 means a touch has ended and is ready to read.
 */
using UnityEngine;

public class SwipeControl : MonoBehaviour {

    public GUIText guiSwipe;
    public GUIText guiState; 
    public GUIText guiSubst; 
    public GUIText guiStartXY;
    public GUIText guiEndXY;


    private float SubtractionX;
    private float SubtractionY;

    private Vector2 swipeStart = Vector2.zero;
    private Vector2 swipeEnd = Vector2.zero;  

    private int touchPhase;


	// Use this for initialization
	void Start () {

        touchPhase = 0;
        SubtractionX = 0;
        SubtractionY = 0;

        swipeStart = Vector2.zero;
        swipeEnd = Vector2.zero;

	}
	
	// Update is called once per frame
	void Update () {

         processSwipe2();

        // The difference is computed only on the frame the touch ends, and then touchPhase resets,
        // so each swipe is classified once.
        if (touchPhase==2)
        {
            SubtractionX = swipeEnd.x - swipeStart.x;
            SubtractionY = swipeEnd.y - swipeStart.y;
            touchPhase = 0;
        }
        else
        {
            SubtractionX = 0;
            SubtractionY = 0;
        }

        guiSubst.text = SubtractionX.ToString();

        // Up or down movement larger than the sideways movement counts as a jump; for example,
        // x=+30, y=+80 gives 80-30>0, so Swipe Jump. When both are zero no branch runs and the
        // previous label stays.
        if(Mathf.Abs(SubtractionY) - Mathf.Abs(SubtractionX) > 0)
        {
            guiSwipe.text = "Swipe Jump";
        }
        else if (SubtractionX < 0)
        {
            guiSwipe.text = "Swipe Left";   
        }
        else if (SubtractionX > 0)
        {
            guiSwipe.text = "Swipe Right";

        }
        
  
	}

    void OnGUI()
    {
        drawStartBox();
        drawEndBox();
    }

    void processSwipe2()
    {
        // track a single touch as a direction control.
        if (Input.touchCount != 1)
        {
            // Zero touches or several touches cancel any swipe in progress.
            touchPhase = 0;

            guiState.text = "False...";
            return;

        }
             
        
        Touch touch = Input.touches[0];
        if (touch.phase == TouchPhase.Began)
        {    
            swipeStart = touch.position;
            touchPhase = 1;
        }
        if (touch.phase == TouchPhase.Ended)
        {
            touchPhase = 2;
            swipeEnd = touch.position;
        }

        guiState.text = touch.phase.ToString();
    }
    void drawStartBox()
    {
        // A zero vector means no touch has been recorded yet, so nothing is drawn.
        if (swipeStart == Vector2.zero)
            return;

        // Touch positions use a bottom-left origin and GUI rectangles use top-left, so y is
        // flipped against the screen height.
        float top = Screen.height - swipeStart.y;
        float left = swipeStart.x;

        float width = 140;
        float height = 40;

        Rect drawBox = new Rect(left, top, width, height);
        guiStartXY.text = "x:" + left.ToString() + " y:" + top.ToString();

        GUI.Label(drawBox, "Start");
    }

    void drawEndBox()
    {
        if (swipeEnd == Vector2.zero)
            return;

        float top = Screen.height - swipeEnd.y;
        float left = swipeEnd.x;

        float width = 140;
        float height = 40;

        Rect drawBox = new Rect(left, top, width, height);
        guiEndXY.text = "x:" + left.ToString() + " y:" + top.ToString();

        GUI.Label(drawBox, "End");
    }
}
