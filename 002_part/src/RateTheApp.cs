/*
 * On purchase, turns on rating requests and asks for a rating ten seconds later.
 */
using UnityEngine;

public class RateTheApp : MonoBehaviour {
	private void OnShopEventBuy() {
		SaveGame.RatingsAskingAllowed=1;
		Invoke("AskForRating",10.0f);
	}
	
	private void AskForRating() {
		SaveGame.instance.AskForRating();
	}
	
}
