using UnityEngine;

/// <summary>
/// Drives the player's car from the touch controls that GUI_ingame lays out. The four flags tell
/// GUI_ingame which pedal or steer button to draw pressed, and a touch on its wheel area sets
/// its steerangle, which turns the drawn wheel and the car.
/// </summary>
public class CarController : MonoBehaviour {

    public bool touchgas = false;
    public bool touchbreak = false;
    public bool touchsteerleft = false;
    public bool touchsteerright = false;

    public float acceleration = 10; // m/s each second while the gas is held
    public float braking = 20; // m/s each second while the brake is held
    public float rolling = 5; // m/s each second lost with no pedal held
    public float maxspeed = 30;
    public float maxsteerangle = 90; // degrees the drawn wheel turns at most
    public float turnrate = 1; // radians per second at full steer and 10 m/s or more

    private GUI_ingame guiingame;
    private float speed = 0;

    void Start () {
        guiingame = Camera.main.GetComponent<GUI_ingame>();
    }

    void Update () {
        touchgas = false;
        touchbreak = false;
        touchsteerleft = false;
        touchsteerright = false;
        bool wheeltouched = false;

        // GUI_ingame draws the controls only while the race runs; only then are they taken.
        Touch[] touches = !guiingame.pause && !guiingame.win && !guiingame.failed ? Input.touches : new Touch[0];
        foreach (Touch touch in touches)
        {
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                continue;
            }
            // Touches start at the bottom left, GUI rects at the top left.
            Vector2 point = new Vector2(touch.position.x, Screen.height - touch.position.y);

            if (guiingame.gaspedalRect.Contains(point)) {
                touchgas = true;
            } else if (guiingame.breakpedalRect.Contains(point)) {
                touchbreak = true;
            } else if (guiingame.steerlefttouchRect.Contains(point)) {
                touchsteerleft = true;
            } else if (guiingame.steerrighttouchRect.Contains(point)) {
                touchsteerright = true;
            } else if (guiingame.touchwheel.Contains(point)) {
                // The wheel turns by the touch's horizontal offset from its centre.
                wheeltouched = true;
                guiingame.steerangle = Mathf.Clamp(point.x - guiingame.steerwheelPivot.x, -maxsteerangle, maxsteerangle);
            }
        }

        if (!wheeltouched)
        {
            guiingame.steerangle = 0;
        }
    }

    void FixedUpdate () {
        if (touchgas) {
            speed += acceleration * Time.deltaTime;
        } else if (touchbreak) {
            speed -= braking * Time.deltaTime;
        } else {
            speed -= rolling * Time.deltaTime;
        }
        speed = Mathf.Clamp(speed, 0, maxspeed);

        float steer = guiingame.steerangle / maxsteerangle;
        if (touchsteerleft) {
            steer = -1;
        }
        if (touchsteerright) {
            steer = 1;
        }

        // A standing car does not turn; below 10 m/s it turns the slower.
        rigidbody.angularVelocity = new Vector3(0, steer * turnrate * Mathf.Clamp(speed / 10, 0, 1), 0);
        rigidbody.velocity = transform.rotation * Vector3.forward * speed;

        // The wheels roll at the car's speed and lock while the brake is held, so they skid.
        foreach (Transform child in transform)
        {
            WheelInfo wheel = child.GetComponent<WheelInfo>();
            if (wheel)
            {
                child.rigidbody.angularVelocity = new Vector3(touchbreak ? 0 : speed / wheel.wheelradius, 0, 0);
            }
        }
    }
}
