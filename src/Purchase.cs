/*
 * Shows the price or owned state of one in-app product on its button and starts its purchase or a
 * restore. The product ID is a fixed prefix plus the enum name, so noads2 gives the prefix
 * followed by "noads2".
 */
using UnityEngine;
using TMPro;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using DarkTonic.MasterAudio;

public class Purchase : MonoBehaviour {

	public enum Products {noads1, noads2, noads3, noads4, restore}; 

	public TextMeshProUGUI price;
	public Products priceList; 
	string id = "com.valriro.pearldiver.";

	void OnEnable () {
			init ();
	}
	
	public void init(){
		// The restore button keeps its scene setup, and the other buttons show "Owned" once NoAds
		// is 1.
		if(priceList != Products.restore){
			if (ObscuredPrefs.GetInt ("NoAds") == 1)
				deactivateInAppPurchase ();
			else
				showProductPrice ();
		}
	}

	public void showProductPrice(){
		GoogleProductTemplate product = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails(id + priceList.ToString());
		if(product != null){
			// Keeps only a number with a dot or comma separator from the store's price string, so
			// "$1.99" gives "1.99" and the currency symbol is dropped.
			price.text = System.Text.RegularExpressions.Regex.Match (product.price, @"\d+[\.\,]\d+").ToString ();
			GetComponent<UnityEngine.UI.Button> ().interactable = true;
		}else{
			price.text = "No Connection";
			GetComponent<UnityEngine.UI.Button> ().interactable = false;
		}
	}

	private void deactivateInAppPurchase(){
		GetComponent<UnityEngine.UI.Button> ().interactable = false;
		price.text = "Owned";
	}

	public void purchase(){
		MasterAudio.PlaySoundAndForget ("Additional", 1f, 1f, 0, "click_button");
		PaymentManagerAndroid.purchase (id + priceList.ToString ());
	}

	public void restore(){
		MasterAudio.PlaySoundAndForget ("Additional", 1f, 1f, 0, "click_button");
		PaymentManagerAndroid.restore ();
	}
}
