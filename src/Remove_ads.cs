/*
 * Drives a remove-ads menu by turning panels and the two main-menu buttons on and off from button
 * handlers. Opening a sub-panel hides the Ad Cash and Remove Ads buttons, and each close handler
 * turns them back on along with the main menu panel. Yes is the only handler that reads or writes
 * preferences. It spends 8 Cash to set AdsRemove to 1 and shows a confirmation panel, which a
 * coroutine hides after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class Remove_ads : MonoBehaviour {
	public GameObject Ad_Cash_Button ; 
	public GameObject Remove_ads_button ;
	public GameObject MainMenue_panal ; 
	public GameObject Ad_cash_panal ;
	public GameObject Remove_ads_panal ; 
	public GameObject buy_with_real_money_panal ;
	public GameObject ads_removed_panal ;
	public GameObject Not_enough_cash_panal ;
	public GameObject NO_Ads;

	bool heyzaponce ;
	bool noads ;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	//Function when Pressing ADS CASH BUTTON
	public void Ad_CASH_FUNCTION(){
		Ad_Cash_Button.SetActive (false);
		Remove_ads_button.SetActive (false);
		Ad_cash_panal.SetActive (true);
	
	}
	// Close Button When Pressing Ad Cash Button To Go Back To Main Menu
	public void Close_ADCash_panal(){
		
		Ad_Cash_Button.SetActive (true);
		Remove_ads_button.SetActive (true);
		Ad_cash_panal.SetActive (false);
		MainMenue_panal.SetActive (true);
	
	}
	//When Pressing Watch Video Button 
	public void Watch_Video(){
		Ad_cash_panal.SetActive (false);
		MainMenue_panal.SetActive (true);
		Ad_Cash_Button.SetActive (true);
		Remove_ads_button.SetActive (true);
		Not_enough_cash_panal.SetActive (false);
	}
	//Removing Ads From Your Game
	public void Buy_with_real_money(){
		
		Ad_cash_panal.SetActive (false);
		buy_with_real_money_panal.SetActive (true);
		Not_enough_cash_panal.SetActive (false);
	}
	//close Real Money Panal Button
	public void Close_Realmoney(){
		
		buy_with_real_money_panal.SetActive (false);
		Ad_Cash_Button.SetActive (true);
		Remove_ads_button.SetActive (true);
		MainMenue_panal.SetActive (true);
	
	}
	public void Remove_ads_function(){
		
		Ad_Cash_Button.SetActive (false);
		Remove_ads_button.SetActive (false);
		 
		Remove_ads_panal.SetActive (true);
	}
	public void Yes(){
		// With Cash at 10, this branch leaves 2 and sets AdsRemove. With Cash below 8, the
		// not-enough panel opens only when Points is under 1500. Otherwise neither branch runs and
		// the remove-ads panel stays open.
		if (PlayerPrefs.GetInt ("Cash") >= 8) {

			Ad_Cash_Button.SetActive (true);
			Remove_ads_button.SetActive (true);
		
			Remove_ads_panal.SetActive (false); 
			ads_removed_panal.SetActive (true);
			// The coroutine begins with a wait, so the Cash and AdsRemove writes below finish in
			// this call before any panel is swapped back.
			StartCoroutine (MainMenu ());
			PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") - 8);
			PlayerPrefs.SetInt ("AdsRemove", 1);
		} else if(PlayerPrefs.GetInt ("Points") < 1500) {

			Remove_ads_panal.SetActive (false);
			Not_enough_cash_panal.SetActive (true);
		}
	 
	
	}
	public void No(){
		
		Ad_Cash_Button.SetActive (true);
		Remove_ads_button.SetActive (true);
		MainMenue_panal.SetActive (true);
		Remove_ads_panal.SetActive (false);
	
	}
	public void Close_Not_Enough_CAsh(){
		
		Ad_Cash_Button.SetActive (true);
		Remove_ads_button.SetActive (true);
		Not_enough_cash_panal.SetActive (false);
		MainMenue_panal.SetActive (true);
	
	}
	IEnumerator MainMenu(){
		
		// WaitForSeconds counts scaled time, so with a timeScale of 0 the confirmation panel would
		// stay open.
		yield return new WaitForSeconds (1.5f);
		ads_removed_panal.SetActive (false);
		MainMenue_panal.SetActive (true);
	}

}
