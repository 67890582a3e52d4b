using UnityEngine;

public class dontdestroy : MonoBehaviour {
	
	// Awake is called when the script instance is being loaded.
	public void Awake()
	{
		DontDestroyOnLoad(this);
		
		// The count includes this instance, so only the later copy destroys itself.
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			// Existing instance of dontdestroy alive
			// Delete this instance and return
			Destroy(gameObject);
			return;
		}
	}
}
