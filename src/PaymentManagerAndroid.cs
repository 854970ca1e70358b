using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PaymentManagerAndroid {

	// Every product whose id starts with this removes the ads (Purchase.Products noads1 to noads4).
	const string NOADS = "com.valriro.pearldiver.noads";

	public static void init(){
		AndroidInAppPurchaseManager.instance.ActionProductPurchased += onProductPurchased;
		AndroidInAppPurchaseManager.instance.loadStore ();
	}

	public static void purchase(string id){
		AndroidInAppPurchaseManager.instance.purchase (id);
	}

	public static void restore(){
		foreach (string id in AndroidInAppPurchaseManager.instance.inventory.purchases) {
			if (id.StartsWith (NOADS)) {
				removeAds ();
				return;
			}
		}
	}

	static void onProductPurchased(string id, bool paid){
		if (paid && id.StartsWith (NOADS))
			removeAds ();
	}

	static void removeAds(){
		// The shop's buttons read the flag again, so they show "Owned".
		ObscuredPrefs.SetInt ("NoAds", 1);
		foreach (Purchase button in Object.FindObjectsOfType<Purchase> ())
			button.init ();
	}
}
