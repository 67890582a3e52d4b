using UnityEngine;

public class coinscomp : MonoBehaviour {

    public int coins = 0;
	
	// Awake is called when the script instance is being loaded.
	public void Awake()
	{
		DontDestroyOnLoad(this);
		
		// The count includes this instance, so only the later copy destroys itself.
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			// Existing instance of coinscomp alive
			// Delete this instance and return
			Destroy(gameObject);
			return;
		}
	}

    void Start () {
        // Load coins
        coins = PlayerPrefs.GetInt("coins");
	}
	

    public void GetCoins()
    {
        // A missing "coins" key reads as 0.
        coins = PlayerPrefs.GetInt("coins");
    }

    public void SetCoins(int c)
    {
        coins = c;
        // Every change is written to PlayerPrefs at once, keeping field and key equal.
        PlayerPrefs.SetInt("coins", c);
    }

    public void AddCoins(int c)
    {
        // Unchecked int addition: an overflowing total wraps negative and is saved that way.
        coins +=  c;
        PlayerPrefs.SetInt("coins", coins);
    }

    public void DecCoins(int c)
    {
        coins -= c;
        PlayerPrefs.SetInt("coins", coins);
    }

}
