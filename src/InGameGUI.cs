/*
 * Lays out four touch button rectangles once in Start from touchButtonSize and the screen size,
 * then draws their textures on every OnGUI pass; it reads no input.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour {

    public Rect touchLeftRect;
    public Rect touchRightRect;
    public Rect touchUpRect;
    public Rect touchDownRect;

    public float touchButtonSize=100;

    public Texture2D touchLeftTexture;
    public Texture2D touchRightTexture;
    public Texture2D touchUpTexture;
    public Texture2D touchDownTexture;

	// Use this for initialization
	void Start ()
    {
        //up
        touchUpRect.x = touchButtonSize/2;
        // GUI rectangles use a top-left origin, so subtracting 1.5 button sizes puts every button
        // half a button above the bottom edge.
        touchUpRect.y = Screen.height - touchButtonSize*1.5f;
        touchUpRect.width = touchButtonSize;
        touchUpRect.height = touchButtonSize;

        //down
        touchDownRect.x = (touchButtonSize*2);
        touchDownRect.y = Screen.height - touchButtonSize*1.5f;
        touchDownRect.width = touchButtonSize;
        touchDownRect.height = touchButtonSize;

        //left
        touchLeftRect.x = Screen.width - touchButtonSize*3;
        // Up and down sit on the left side and left and right on the right side; with a size of
        // 100 on a 1280-wide screen, left starts at x=980 and right at x=1130.
        touchLeftRect.y = Screen.height - touchButtonSize*1.5f;
        touchLeftRect.width = touchButtonSize;
        touchLeftRect.height = touchButtonSize;

        //right
        touchRightRect.x = Screen.width - touchButtonSize*1.5f;
        touchRightRect.y = Screen.height - touchButtonSize*1.5f;
        touchRightRect.width = touchButtonSize;
        touchRightRect.height = touchButtonSize;
	}
	
	// Update is called once per frame
	void Update ()
    {        
	}

    void OnGUI()
    {
        GUI.DrawTexture(touchUpRect, touchUpTexture);
        GUI.DrawTexture(touchLeftRect, touchLeftTexture);
        GUI.DrawTexture(touchDownRect, touchDownTexture);
        GUI.DrawTexture(touchRightRect, touchRightTexture);

    }
}
