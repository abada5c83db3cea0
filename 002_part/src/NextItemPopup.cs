/*
 * Shows progress toward the next shop item. It displays the item's type icon, a bar filling from
 * the previous item's threshold toward this one, and one of three labels for minutes, hours or
 * days. SetItem resets everything and sets the targets. Update waits out a one-second delay, then
 * eases the bar and fades the labels in.
 */
using UnityEngine;

public class NextItemPopup : MonoBehaviour {
	public GUIIconSwitcher icon;
	public GameObject InMinutes;
	public GameObject InHours;
	public GameObject InDays;

	public GameObject ProgressBar;
	
	/// <summary>
	/// progress eases toward target_progress, but only after progress_bar_delay has counted down to
	/// zero.
	/// </summary>
	private float progress, target_progress, progress_bar_delay;	
	
	private float blend1 = 1.0f;
	
	void Start () {
		
	}
	
	void Update () {
		if(progress_bar_delay > 0.0f)
			progress_bar_delay -= Time.deltaTime;
		else
		if(Mathf.Abs(progress - target_progress) > 0.001f) {	
			// Covers 10% of the remaining gap per frame, and stops once within 0.001.
			progress = Mathf.Lerp(progress, target_progress, 0.1f);
			// The texture offset is 1 - progress, so progress 0 gives offset 1, the empty state
			// that SetItem sets.
			ProgressBar.renderer.material.SetTextureOffset("_MainTex", new Vector2(1.0f-progress, 0.0f));
		}
		
		if(blend1 < 1.0) {
			blend1 += 0.015f;
			Color a = Color.white;
			a.a = blend1;
			InMinutes.renderer.material.SetColor("_Blend", a);
			InHours.renderer.material.SetColor("_Blend", a);
			InDays.renderer.material.SetColor("_Blend", a);
		}
	}
	
	public void SetItem(Item_Shop item, Item_Shop prev_item) {
		
		blend1 = -0.5f;		
		icon.IconID = 0;
		InMinutes.SetActiveRecursively(false);
		InHours.SetActiveRecursively(false);		
		InDays.SetActiveRecursively(false);
		
		for(int i = 0; i != 7; i++) {
			if(Shop.instance.isThisType(i, item)) {
				icon.IconID = i;
			}	
		}


		// InverseLerp clamps to 0..1. Example: previous threshold 100, next 300 and 250 points
		// give 0.75.
		target_progress = Mathf.InverseLerp(prev_item.WarunekPojawienia, item.WarunekPojawienia, SaveGame.Points);
		progress_bar_delay = 1.0f;
		ProgressBar.renderer.material.SetTextureOffset("_MainTex", new Vector2(1.0f, 0.0f));
		
		// The points still needed are read as minutes: 30 shows the minutes label, 300 the hours
		// label, and 1440 or more the days label.
		int minutes = item.WarunekPojawienia - SaveGame.Points;
		
		if(minutes < 60) {
			InMinutes.SetActiveRecursively(true);
		}
		else
		if(minutes < 60*24) {
			InHours.SetActiveRecursively(true);
		}
		else {
			InDays.SetActiveRecursively(true);
		}
					
	}
}
