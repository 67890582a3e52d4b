using UnityEngine;
using Unibill;
using Unibill.Impl;

[AddComponentMenu("Scripts/store")]
public class Unibillmanage : MonoBehaviour {

    private int selectedItemIndex;
    private PurchasableItem[] items;
    private Purchases purchases;
    private playerstats plstats;
	private GUI_garage guigarage;
	private GoogleMobileAdsScript admobscript;

	public void Awake()
	{
		// Start runs only once for this persistent object, so the references it looks up come from
		// the first scene it starts in.
		DontDestroyOnLoad(this);
		
		// The count includes this instance, so only a copy that wakes while another already exists
		// destroys its own GameObject.
		if (FindObjectsOfType(GetType()).Length > 1)
		{
			// Existing instance of Unibiller alive
			// Delete this instance and return
			Destroy(gameObject);
			return;
		}
	}
    // Use this for initialization
    void Start () {
        // Find the Settings script of the Settings Gameobject
        purchases = GameObject.FindGameObjectWithTag("Settings").GetComponent<Purchases>();
        // Find the plstats script of the PlayerStats Gameobject
        plstats = GameObject.FindGameObjectWithTag("PlayerStats").GetComponent<playerstats>();
		// Find the camera for GUI and get GUI_garage script
		guigarage = Camera.main.gameObject.GetComponent<GUI_garage>();
		// Find the admob script under GoogleAds gameobject
		admobscript = GameObject.FindGameObjectWithTag("AdMob").GetComponent<GoogleMobileAdsScript>();
		
        // The purchasable inventory must be defined within the inventory editor.
        if (null == Resources.Load("unibillInventory.json"))
        {            
            Debug.LogError("You must define your purchasable inventory within the inventory editor!");
            // Disabled before any Unibiller event is subscribed or Initialise is called.
            gameObject.SetActive(false);
            return;
        }

        // This call subscribes to the callbacks which are fired when
        // asynchronous Unibill events occur e.g. a purchase is made.
        // _onTransactionsRestored is called when transaction information has been
        // received from the app store after calling #restoreTransactions.
        Unibiller.onBillerReady += onBillerReady;
        // Handlers are attached before Unibiller.Initialise below, so events raised during
        // start-up reach them.
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseCancelled += onCancelled;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onPurchaseDeferred += onDeferred;
        Unibiller.onDownloadProgressedEvent += (item, progress) => Debug.Log(item + " " + progress);
        Unibiller.onDownloadFailedEvent += (arg1, arg2) => Debug.LogError(arg2);
        Unibiller.onDownloadCompletedEventString += (obj, dir) =>
        {
            Debug.Log("Completed download: "+obj);
            var di = new System.IO.DirectoryInfo(dir);
            foreach (var file in di.GetFiles())
            {
                Debug.Log(file.Name);
                // Contents are logged only for names ending in "txt", dot not required, and under
                // 10000 bytes.
                if (file.Name.EndsWith("txt") && file.Length < 10000)
                {
                    Debug.Log(Util.ReadAllText(file.FullName));
                }
            }
        };

        // Initialise Unibill with the inventory defined in the inventory editor.
        Unibiller.Initialise(null);

        // Get all the purchasable items from the inventory editor.
        items = Unibiller.AllPurchasableItems;

        // When an item is purchased, Unibill records this.
        // It can report back how many times a purchasable item has been purchased.
        if(Unibiller.GetPurchaseCount(items[1])>0){
            // Check if the full version had been bought before and activate full version
            PlayerPrefs.SetInt("Purchased",5);
            // items[1] is read as the full-version item, so the inventory needs at least two
            // entries.
            purchases.purchased = true;
        }
    }

    // This method will be invoked when Unibill finishes processing all service queries
    // during start up.
    private void onBillerReady(UnibillState state)
    {
        Debug.Log("onBillerReady:" + state);
    }

    private void onTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    // This method will be invoked when an item is sucessfully purchased
    private void onPurchased(PurchaseEvent e)
    {

        Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log("Receipt: " + e.Receipt);
        Debug.Log(string.Format("{0} has now been purchased {1} times.",
            e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        if(e.PurchasedItem.Id == "1050475574"){ // If purchased 3rd car
            // LoadCars treats any stored value above 0 as owned, so 5 only marks it unlocked.
            PlayerPrefs.SetInt("car02",5); // Unlock in playerpref
            plstats.car2bought = true;

        }else if(e.PurchasedItem.Id == "1364460518"){ // If purchased 4th car
            PlayerPrefs.SetInt("car03",5); // Unlock in playerpref
            plstats.car3bought = true;

            // Only the 4th-car item also sets the full-version flags and calls KillAds.
            purchases.purchased = true;
            PlayerPrefs.SetInt("Purchased",5);

			admobscript.KillAds();
        }

		// Runs for every completed purchase, including Ids matched by neither branch.
		guigarage.SetCarPlacards();

    }

    private void onCancelled(PurchasableItem item)
    {
        Debug.Log("Purchase cancelled: " + item.Id);
    }

    private void onDeferred(PurchasableItem item)
    {
        Debug.Log("Purchase deferred blud: " + item.Id);
    }
    
    private void onFailed(PurchasableItem item)
    {
        Debug.Log("Purchase failed: " + item.Id);
    }

    public void Purchase(int i)
    {
        // i indexes AllPurchasableItems order; an index outside it throws
        // IndexOutOfRangeException.
        Unibiller.initiatePurchase(items[i], string.Empty);
    }

    public void RestoreTransactions()
    {
        Unibiller.restoreTransactions();
    }
}
