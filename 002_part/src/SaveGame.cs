/*
 * Stores settings and counters as integer PlayerPrefs entries behind static properties, each
 * reading 0 when its key is absent, and keeps one scene instance for per-session state. Awake
 * unlocks the theme once Points reaches 2 and clears MoveableItem at every launch. Start records
 * whether payments are possible and schedules a rating prompt. getFishMood maps StatusGlodu to a
 * mood and a speed multiplier.
 */
using UnityEngine;

public class SaveGame : MonoBehaviour {
	
	public static SaveGame instance;

	public static int Points{
		get{
			return PlayerPrefs.GetInt("Points",0);
		}
		set{
			PlayerPrefs.SetInt("Points",value);
		}
	}
	
	public static int SelectedTheme{
		get{
			return PlayerPrefs.GetInt("Selected Theme",0);
		}
		set{
			PlayerPrefs.SetInt("Selected Theme",value);
		}
	}

	public static int ClockType{
		get{
			return PlayerPrefs.GetInt("Clock Type",0);
		}
		set{
			PlayerPrefs.SetInt("Clock Type",value);
		}
	}

	public static int BubblesSound{
		get{
			return PlayerPrefs.GetInt("Bubbles Sound",0);
		}
		set{
			PlayerPrefs.SetInt("Bubbles Sound",value);
		}
	}
	
	public static int CameraType{
		get{
			return PlayerPrefs.GetInt("Camera Type",0);
		}
		set{
			PlayerPrefs.SetInt("Camera Type",value);
		}
	}
	
	public static int StatusGlodu{
		get{
			return PlayerPrefs.GetInt("Status glod",0);
		}
		set{
			PlayerPrefs.SetInt("Status glod",value);
		}
	}

	public static int FoodColor{
		get{
			return PlayerPrefs.GetInt("FoodColor",0);
		}
		set{
			PlayerPrefs.SetInt("FoodColor",value);
		}
	}


    public static int MoveableItem
    {
        get{
			return PlayerPrefs.GetInt("MoveableItem",0);
		}
		set{
			PlayerPrefs.SetInt("MoveableItem",value);
		}
    }

    public static int RatingsAskingAllowed
    {
        get
        {
            return PlayerPrefs.GetInt("RatingsAskingAllowed", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RatingsAskingAllowed", value);
        }
    }

	[HideInInspector]
	public Color Mixed_Color;

    /// <summary>
    /// Set as a side effect of getFishMood to 1, 2 or 0.49, matching the mood it returns.
    /// </summary>
    public float mood_speed_modifier;

	[HideInInspector]
	public bool canMakePayments=false;

	public void AskForRating(){

        print("Ask For Rating");

        EtceteraBinding.askForReview(1, 144, "Do you like this game?", "Please review this game if you do!", "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID");

	}

	void Awake () {
		canMakePayments=false;
		if (instance != null)
			Debug.Log("Error:  Already an instance of a manager.  Should only be one", this);
		instance = this;
		
		if(Points>=2) PlayerPrefs.SetInt("Theme Enabled",1);
        MoveableItem = 0;
        Mixed_Color = Color.white;
		
	}		 
	
	// Use this for initialization
	void Start () {
		
		canMakePayments=StoreKitBinding.canMakePayments();
		
        if (RatingsAskingAllowed == 1)
        {
            // Calls AskForRating by name after 10 seconds, but only when the stored flag is
            // exactly 1.
            Invoke("AskForRating", 10);
        }

	}
	
	
	// Oblicz aktualny stan mentalny rybek
	public eFishMood getFishMood(){
		
		eFishMood res=eFishMood.Normal;
        mood_speed_modifier = 1.0f;
        print("SaveGame.StatusGlodu = "+StatusGlodu);
		//Agresja
		if(StatusGlodu>48*60){
			res=eFishMood.Agressive;
            mood_speed_modifier=2.0f;
		}
		
		if(StatusGlodu>120*60){
			res=eFishMood.Depressed;
            mood_speed_modifier = 0.49f;
		}
		
		//Włączony motyw przywraca normalny nastrój
		if(PlayerPrefs.GetInt("Selected Theme")!=0){
			res=eFishMood.Normal;
            mood_speed_modifier = 1.0f;
		}
		
        print("FishMood = " + res);

		return res;
	}
	
}
