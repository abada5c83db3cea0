/*
 * Turns time away from the app, measured against a stored timestamp, into points, visit counts and
 * hunger, and flags clean exits for a crash check. Awake marks the session as not cleanly ended;
 * quitting or pausing sets the flag back and clears the error count. Start seeds the timestamp on
 * first run, counts a day visit and adds elapsed minutes to hunger. updatePunkty then runs at
 * startup, about every ten seconds, and on pause or focus, awarding points, moving the timestamp
 * forward and starting a coroutine that writes achievement commands to the OFCommand preference.
 */
using UnityEngine;
using System;
using System.Collections;

public class MainLoop : MonoBehaviour {
	
	
	double lastInterval = 0;
	private float orginal_camera_fov = 0;
	private int minut_od_ostatniego_wlaczenia;

	private int screen_orientation;
	

	void Awake() {
		
		
		orginal_camera_fov = Camera.main.fov;
		
		// Stays 0 until OnApplicationQuit or a pause sets it to 1, so a 0 at the next launch means
		// the previous session ended without either.
		PlayerPrefs.SetInt("QuitWasOK", 0);
	}
	
	
	// Use this for initialization
	void Start () {
			
		
		// First run: stores the current time as the last-visit timestamp and writes -1 as the
		// elapsed minutes.
		if (PlayerPrefs.GetInt("FirstTime", 0) == 0) {
			
			DateTime d = DateTime.Now;
			
			PlayerPrefs.SetInt("Data Year", d.Year);
			PlayerPrefs.SetInt("Data Month", d.Month);
			PlayerPrefs.SetInt("Data Day", d.Day);
			PlayerPrefs.SetInt("Data Hour", d.Hour);
			PlayerPrefs.SetInt("Data Minute", d.Minute);
			
		  	PlayerPrefs.SetInt("MinutOdWlaczenia", -1);
		
		}
		
		 minut_od_ostatniego_wlaczenia = minutOdOstatniegoWlaczenia();
		
		// Counts a day visit when fewer than 960 minutes have passed since the stored timestamp;
		// on a first run the gap is about 0.
		if (minut_od_ostatniego_wlaczenia < 960) // 16 godzin
		{
			PlayerPrefs.SetInt("Statistics_DayVisits", PlayerPrefs.GetInt("Statistics_DayVisits") + 1); 
		} 
		
		
		print("minut_od_ostatniego_wlaczenia " + minut_od_ostatniego_wlaczenia);
		PlayerPrefs.SetInt("MinutOdWlaczenia", minut_od_ostatniego_wlaczenia);
		
		// Only theme 0 adds the elapsed minutes to the hunger counter.
		if (PlayerPrefs.GetInt("Selected Theme") == 0)
		SaveGame.StatusGlodu += minut_od_ostatniego_wlaczenia;
		
		
		lastInterval = Time.realtimeSinceStartup;
		updatePunkty();
	}
	
	/// <summary>
	/// Whole minutes between the stored timestamp and now, truncated toward zero; with no stored
	/// year it compares now with now and returns 0, and a clock set back gives a negative count.
	/// </summary>
	int minutOdOstatniegoWlaczenia() {
		
		int Year = PlayerPrefs.GetInt("Data Year");
		int Month = PlayerPrefs.GetInt("Data Month");
		int Day = PlayerPrefs.GetInt("Data Day");
		int Hour = PlayerPrefs.GetInt("Data Hour");
		int Minute = PlayerPrefs.GetInt("Data Minute");
		int minuty;
		
		DateTime tmp;
		
		if (Year > 0) {
			tmp = new DateTime(Year, Month, Day, Hour, Minute, 0);
		} else {
			tmp = DateTime.Now;
		}
		
		TimeSpan ts_ = DateTime.Now.Subtract( tmp );
		
		minuty = (int) ts_.TotalMinutes;
		
		return minuty;
	}
	
	void updatePunkty() {
		
		minut_od_ostatniego_wlaczenia = minutOdOstatniegoWlaczenia();
	
		// Example: 45 minutes with a depressed fish becomes 2880, then halves to 1440 for any
		// non-normal mood, giving 144 points; a normal fish after 45 minutes gets 4.
		if (minut_od_ostatniego_wlaczenia >= 10) {
		
			if (SaveGame.instance)
			if (SaveGame.instance.getFishMood()==eFishMood.Depressed) {
				minut_od_ostatniego_wlaczenia = 2880; // 48 godzin
			}
			
		
			if (SaveGame.instance)
			if (SaveGame.instance.getFishMood() != eFishMood.Normal) {
				minut_od_ostatniego_wlaczenia = minut_od_ostatniego_wlaczenia / 2;
			}
		
		
			// Points are added only when the player already has at least 1; the same amount is
			// also written to the Popup key.
			if (minut_od_ostatniego_wlaczenia > 0)
			if (SaveGame.Points >= 1)
			{
				SaveGame.Points =  SaveGame.Points  + minut_od_ostatniego_wlaczenia / 10;
				PlayerPrefs.SetInt("Popup", minut_od_ostatniego_wlaczenia / 10);
			}
			
			
			// The timestamp moves only after 10 minutes, so shorter gaps keep accumulating;
			// leftover minutes past the last multiple of ten, such as 5 of 45, are dropped by the
			// reset.
			DateTime data = DateTime.Now;
			
			PlayerPrefs.SetInt("Data Year", data.Year);
			PlayerPrefs.SetInt("Data Month", data.Month);
			PlayerPrefs.SetInt("Data Day", data.Day);
			PlayerPrefs.SetInt("Data Hour", data.Hour);
			PlayerPrefs.SetInt("Data Minute", data.Minute);
		}
		
		// A negative gap, such as after the clock is set back, resets the timestamp without
		// awarding points.
		if (minut_od_ostatniego_wlaczenia < 0) {
				
				
				DateTime data = DateTime.Now;
			
			PlayerPrefs.SetInt("Data Year", data.Year);
			PlayerPrefs.SetInt("Data Month", data.Month);
			PlayerPrefs.SetInt("Data Day", data.Day);
			PlayerPrefs.SetInt("Data Hour", data.Hour);
			PlayerPrefs.SetInt("Data Minute", data.Minute);
			
			
		}
		

		// Resetting lastInterval here is what spaces the calls from Update roughly ten seconds
		// apart.
		lastInterval = Time.realtimeSinceStartup;
		StartCoroutine(updateAchievments());
	}
	
	// Update is called once per frame
	void Update () {
		
		int t = (int) Time.realtimeSinceStartup;
		// t is truncated to whole seconds, so a check fires roughly 10 to 11 seconds after the
		// last run.
		if (t>lastInterval+10 ) {
		
		  updatePunkty();
			
		}
		
		
		 
		
	}
	
	void LateUpdate() {

		// A one-shot flag: it is cleared before the 5000 points are granted, so each setting of it
		// yields the bonus once.
		if (PlayerPrefs.GetInt("ExtraPoints", 0) == 1) 
		{
			PlayerPrefs.SetInt("ExtraPoints", 0);
			SaveGame.Points = SaveGame.Points + 5000;
			PlayerPrefs.SetInt("Popup", 5000); 
		}
		
	}
	
	void OnApplicationQuit() {

		print("Quit OK");
		 PlayerPrefs.SetInt("QuitWasOK", 1);
		
		
		PlayerPrefs.SetInt("ErrorCount", 0);
		
	}
	
	/// <summary>
	/// Pausing counts as a clean exit and resets the error count; resuming sets the flag back to 0.
	/// </summary>
	void OnApplicationPause(bool pause) {
	
		if (pause)
		{
			print("Quit OK");
			 PlayerPrefs.SetInt("QuitWasOK", 1);
			
			PlayerPrefs.SetInt("ErrorCount", 0);
		}
		else
		PlayerPrefs.SetInt("QuitWasOK", 0); 
		
		updatePunkty();
	}
	
	void OnApplicationFocus() {
		
		updatePunkty();
			
		
	}
	
	
	/// <summary>
	/// Each met condition writes one command to the OFCommand preference and waits 0.2 seconds, so
	/// consecutive commands are spaced apart; each write replaces the previous value.
	/// </summary>
	IEnumerator updateAchievments() {
		
		/*
		1. Future King 9533 - Feed your fish on the first day. 
		2. Cool Lover 32763 - Come back to the app for 3 days. 
		3. Good Companion 32773 - Play with the fish using the toy placed in the 
		application.
		4. Good Owner 32783 - Let your fish ignore glaring, actively manage mood. 
		5. Smart Breeder 32793 - Score 1,000 points. 
		6. Intelligent Breeder 32823 - Score 5,000 points. 
		7. Luxury Aquarium Master 32893 - Score 15,000 points. 
		8. Aquarium King 32943 - Score 60,000 points. 
		9. Challenger 32903 - Use the app for 2 hours. 
		10. Hardy 32923 - Use the app for 6 hours. 
		
		*/
		
		if (PlayerPrefs.GetInt("Statistics_Feed") > 0) { PlayerPrefs.SetString("OFCommand", "UnlockAchievement|9533"); yield return new WaitForSeconds(0.2f); }
		if (PlayerPrefs.GetInt("Statistics_DayVisits") >= 3) { PlayerPrefs.SetString("OFCommand", "UnlockAchievement|32763"); yield return new WaitForSeconds(0.2f); }
		if (PlayerPrefs.GetInt("Statistics_PlayWith") > 0) { PlayerPrefs.SetString("OFCommand", "UnlockAchievement|32773"); yield return new WaitForSeconds(0.2f); }
		if (PlayerPrefs.GetInt("Statistics_Terror") > 0) { PlayerPrefs.SetString("OFCommand", "UnlockAchievement|32783"); yield return new WaitForSeconds(0.2f); }
		
		// Points are checked against the current total on every run, so an unlock already earned
		// is written again each time.
		if (SaveGame.Points > 1008) { PlayerPrefs.SetString("OFCommand", "UnlockAchievement|32793"); yield return new WaitForSeconds(0.2f); }
		if (SaveGame.Points > 4320) { PlayerPrefs.SetString("OFCommand", "UnlockAchievement|32823"); yield return new WaitForSeconds(0.2f); }
		if (SaveGame.Points > 12960) { PlayerPrefs.SetString("OFCommand", "UnlockAchievement|32893"); yield return new WaitForSeconds(0.2f); }
		if (SaveGame.Points > 51840) { PlayerPrefs.SetString("OFCommand", "UnlockAchievement|32943"); yield return new WaitForSeconds(0.2f); }
		
		// Time thresholds use only time since this launch: 7200 seconds is two hours, 21600 six.
		if (Time.realtimeSinceStartup > 7200) { PlayerPrefs.SetString("OFCommand", "UnlockAchievement|32903"); yield return new WaitForSeconds(0.2f); }
		if (Time.realtimeSinceStartup > 7200 * 3) { PlayerPrefs.SetString("OFCommand", "UnlockAchievement|32923"); yield return new WaitForSeconds(0.2f); }
				
		
		
	}
	
}
