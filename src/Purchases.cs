/*
 * Sets purchased when the PlayerPrefs key Purchased holds a positive value, checking in both Awake
 * and Start.
 */
using UnityEngine;

public class Purchases : MonoBehaviour {

    public bool purchased;
	void Awake ()
	{
        if (PlayerPrefs.GetInt("Purchased") > 0 )
        {
            purchased=true;
        }
	}
	
    void  Start ()
    {
         if (PlayerPrefs.GetInt("Purchased") > 0 )
         {
             purchased=true;
         }
    }
}
