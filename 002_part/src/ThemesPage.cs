/*
 * Theme picker page. It fills the ThemeSelector with free and purchased theme icons. After each
 * drag it shows either a select button or a message about needing more points. OpenThemes rebuilds
 * the list, SelectTheme saves the chosen id, and CloseThemes slides the selector out. update_gui
 * limits the prompt refresh to once per drag or open.
 */
using UnityEngine;

public class ThemesPage : MonoBehaviour {
	
	public GameObject SelectButton;
	public ThemeSelector Selector;
	
	
	public GameObject MorePoints;
	private TextMesh more_points_text;
	private string more_points_orginal;
	
	private bool update_gui;
	
	private MenuPage menu_page;
	
	void Start () {
		menu_page = gameObject.GetComponent<MenuPage>();
		
		
		more_points_text = MorePoints.GetComponentInChildren<TextMesh>();
		// The points message is formatted from this original text; without a TextMesh, only that
		// formatting is skipped.
		if(more_points_text) {
			more_points_orginal = more_points_text.text;
		}
		else {
			Debug.LogError("nie ma text mesha w dialogu themesow");
		}
		
		MorePoints.SetActiveRecursively(false);
	}
	
	void Update () {
		if(menu_page.Aktywne) {
			ActiveUpdate();	
		}
	}
	
	void ActiveUpdate () {

		// While dragging, both prompts hide and a refresh is queued through update_gui.
		if(Selector.isGrabbed()) {
			if(SelectButton.active) {
				SelectButton.SetActiveRecursively(false);	
			}
			
			if(MorePoints.active) {
				MorePoints.SetActiveRecursively(false);	
			}
			
			update_gui = true;
		}
		else
		if(Selector.GetSelectedThemeID() != SaveGame.SelectedTheme && update_gui) {
			
			int selected = Selector.GetSelectedThemeID();
		
			bool can_select = true;
			// Ids 1, 2 and 3 need 3000, 5000 and 9000 points. With 4000 points, id 1 can be
			// selected, but id 2 shows 5000.
			if(selected == 1 && SaveGame.Points < 3000) {
				can_select = false;
				if(more_points_text) {
					more_points_text.text = string.Format(more_points_orginal, "3000");
				}
			}
			if(selected == 2 && SaveGame.Points < 5000) {
				can_select = false;
				if(more_points_text) {
					more_points_text.text = string.Format(more_points_orginal, "5000");
				}
			}
			if(selected == 3 && SaveGame.Points < 9000) {
				can_select = false;
				if(more_points_text) {
					more_points_text.text = string.Format(more_points_orginal, "9000");
				}
			}
			
			if(can_select) {
				SelectButton.SetActiveRecursively(true);
			}
			else {
				MorePoints.SetActiveRecursively(true);	
			}
			
			update_gui = false;
		}
	}
	
	void OpenThemes () {
		Selector.ClearSelector();
		
		int i = 0;
		
		for(int t = 0; t != Shop.instance.ThemesIcons.Length; t++) {
			Selector.AddItem(i++, t, Shop.instance.ThemesIcons[t]);
		}
		
		// Purchased theme ids continue after the free ones and advance even for skipped themes,
		// while the list position i counts only shown items. Example: with 4 free themes and only
		// the second purchase owned, position 4 gets id 5.
		int id = Shop.instance.ThemesIcons.Length;
		
		for(int t = 0; t != Shop.instance.IAPThemesIcons.Length; t++) {
			// Purchase key numbers start at 1: IAPThemesIcons[t] is checked against key
			// Item_(t+1).
			if(PlayerPrefs.GetInt("IAP Item_"+(t+1).ToString(), 0) == 1) {
				Selector.AddItem(i++, id, Shop.instance.IAPThemesIcons[ t ]);
			}
			id++;
		}
		
		SelectButton.SetActiveRecursively(false);
		MorePoints.SetActiveRecursively(false);
		update_gui = true;
	}
	
	void SelectTheme() {
		SaveGame.SelectedTheme = Selector.GetSelectedThemeID();	
	}
	
	void CloseThemes() {
		Selector.Close();
		update_gui = true;
	}
	
}
