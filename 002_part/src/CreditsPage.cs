/*
 * Hides three credits-page objects and their children at startup when the stored Demo flag is 1,
 * and also hides the email object whenever email is unavailable.
 */
using UnityEngine;

public class CreditsPage : MonoBehaviour {

		
	public GameObject OpenFeint;
	public GameObject SendEmail;
	public GameObject Options;

	// Use this for initialization
	void Start () {
		
		
		if (PlayerPrefs.GetInt ("Demo") == 1) {
			
			OpenFeint.SetActiveRecursively(false);
			SendEmail.SetActiveRecursively(false);
			Options.SetActiveRecursively(false);
		}
		
		
		if ( !EtceteraBinding.isEmailAvailable() )
			SendEmail.SetActiveRecursively(false);
		
		
		
		
	}
}
