/*
 * Hooks the Unibill store into the game: Start checks that the inventory resource exists,
 * subscribes to the biller's events, then calls Initialise, so handlers are in place before any
 * event it raises. A completed purchase credits coins or sprint potions through UserDataKit and
 * GrowthManagerKit, plays a sound and sets the store screen's status to Successful; a failure
 * records the item name and sets Failed; cancellation and restore only log.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Unibill/UnibillDemo")]
public class UnibillDemo : MonoBehaviour {
    
	public AudioClip[] coinClips;
    private static Dictionary<string,int> dr = null;
    // Use this for initialization
	void Start () {
        if (Resources.Load("unibillInventory") == null)
		{
	        Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			// Without the inventory the object is switched off and returns before subscribing, so
			// none of the handlers below run.
			gameObject.SetActive (false);
	        return;
	    }

	    Unibiller.onBillerReady += onBillerReady;
	    Unibiller.onTransactionsRestored += onTransactionsRestored;
	    Unibiller.onPurchaseCancelled += onCancelled;
	    Unibiller.onPurchaseFailed += onFailed;
	    Unibiller.onPurchaseComplete += onPurchased;
	    
	    Unibiller.Initialise();
    }	
    void onBillerReady(UnibillState state) {
        Debug.Log ("onBillerReady:" + state);
    }

    void onTransactionsRestored (bool success) {
        Debug.Log("Transactions restored.");
	}

	void onPurchased (PurchasableItem item) {
        Debug.Log("Purchase OK: " + item.Id);
	    Debug.Log (string.Format ("{0} has now been purchased {1} times.",
	                              item.name, Unibiller.GetPurchaseCount (item)));
		
		// Coin packs play coinClips[0] and potion packs coinClips[2], so the array needs at least
		// three entries; an unrecognised id grants nothing yet still reaches the Successful status
		// below.
		switch(item.Id)
		{
		case "com.survivalgames.coins1000":
			UserDataKit.AddCoins(1000);
			audio.PlayOneShot(coinClips[0]);
			break;
		case "com.survivalgames.coins2100":
			UserDataKit.AddCoins(2100);
			audio.PlayOneShot(coinClips[0]);
			break;
		case "com.survivalgames.coins3150":
			UserDataKit.AddCoins(3150);
			audio.PlayOneShot(coinClips[0]);
			break;
		case "com.survivalgames.coins5300":
			UserDataKit.AddCoins(5300);
			audio.PlayOneShot(coinClips[0]);
			break;
		case "com.survivalgames.coins11000":
			UserDataKit.AddCoins(11000);
			audio.PlayOneShot(coinClips[0]);
			break;
		case "com.survivalgames.coins22400":
			UserDataKit.AddCoins(22400);
			audio.PlayOneShot(coinClips[0]);
			break;
		case "com.survivalgames.potionpackbig":
			// The big pack adds 18 potions and the small one 5; the label is rebuilt from the new
			// total, e.g. 3 held plus 5 shows " x 8".
			GrowthManagerKit.AddCurSprintPotionNum(18);
			UIStoreDirector.mInstance.themeNumLabel.text = " x " + GrowthManagerKit.GetCurSprintPotionNum().ToString();
			audio.PlayOneShot(coinClips[2]);
			break;
		case "com.survivalgames.potionpacksmall":
			GrowthManagerKit.AddCurSprintPotionNum(5);
			UIStoreDirector.mInstance.themeNumLabel.text = " x " + GrowthManagerKit.GetCurSprintPotionNum().ToString();
			audio.PlayOneShot(coinClips[2]);
			break;
		default:
			break;
		}
        UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Successful;
	}
	void onCancelled (PurchasableItem item) {
        Debug.Log("Purchase cancelled: " + item.Id);
    }

        void onFailed (PurchasableItem item) {
        Debug.Log("Purchase failed: " + item.Id);
        UIStoreDirector.mInstance.purchaseError = item.name;
        UIStoreDirector.mInstance.purchaseStaus = UIStoreDirector.PurchaseStaus.Failed;
    }
    // Update is called once per frame
     public void Update () {
		
	}
	
		
}
