/*
 * Estimates a wheel's skid while it touches the object named Terrain. It compares the body's speed
 * with its spin speed times wheelradius, and smooths the result into skidcalc.
 */
using UnityEngine;

public class WheelInfo : MonoBehaviour {

    public float wheelradius = 0.67200005f;
    public float skidcalc = 0;
    private float skidcalctarget = 0;

	void Start () {
	}
	
	void Update () {
	
	}

    void OnCollisionExit(Collision collisionInfo)
    {
        skidcalc = 0;
        skidcalctarget = 0;
    }

    void OnCollisionStay(Collision collisionInfo)
    {
        skidcalctarget = 0;
        if (collisionInfo.transform.name == "Terrain")
        {
            float wheelspeed = rigidbody.angularVelocity.magnitude * wheelradius;
            // For example, a speed of 10 and a spin of 10 rad/s give 6.72, so the target is (10 -
            // 6.72) / 5 = 0.656.
            skidcalctarget = Mathf.Abs(rigidbody.velocity.magnitude - wheelspeed)/5;
			skidcalc = Mathf.Lerp(skidcalc, skidcalctarget, Time.deltaTime*5);
        }
    }
}
