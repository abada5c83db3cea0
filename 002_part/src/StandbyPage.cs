/*
 * Shows help and welcome texts in one TextMesh, wrapped at 40 characters. While the page is
 * active, it also toggles the inventory and exit buttons and a clock from PlayerPrefs. SetText
 * picks one of five text assets by id. Rewelcome1 and Rewelcome2 pick a random string from their
 * arrays. The text starts hidden; ShowText switches it on or off.
 */
using UnityEngine;

public class StandbyPage : MonoBehaviour {

	public TextMesh StandbyText;
	
	public GameObject InventoryButton, ExitButton;

	public TextAsset WelcomeText;
	public TextAsset FishText;
	public TextAsset FoodText;
	public TextAsset AkwariumText;
	public TextAsset GravelText;
	
	public string[] WelcomeTexts1;
	public string[] WelcomeTexts2;
	
	public GameObject GUIClock;
	
	private MenuPage menu_page;
	
	void Start () {
		menu_page = gameObject.GetComponent<MenuPage>();
		
		ShowText(false);
	}
	
	void Update () {
		if(menu_page.Aktywne) {
			ActiveUpdate();	
		}
	}
	
	
	void ActiveUpdate () {
		// FirstTime equal to 1 swaps the inventory button for the exit button.
		if(PlayerPrefs.GetInt("FirstTime", 0) == 1) {
			InventoryButton.SetActiveRecursively(false);
			ExitButton.SetActiveRecursively(true);
		}
		else {
			InventoryButton.SetActiveRecursively(true);
			ExitButton.SetActiveRecursively(false);
		}
		
		if(PlayerPrefs.GetInt("GUIClock", 0) == 0) {
			GUIClock.SetActiveRecursively(false);	
		}
		else {
			GUIClock.SetActiveRecursively(true);	
		}
	}
	
	void Rewelcome1 () {
		// Random.Range with int bounds excludes the upper bound, so i is a valid index; an empty
		// array throws on the index.
		int i = Random.Range(0, WelcomeTexts1.Length);
		StandbyText.text = WrapTxt(WelcomeTexts1[i], 40);
	}
	
	void Rewelcome2 () {
		int i = Random.Range(0, WelcomeTexts2.Length);
		StandbyText.text = WrapTxt(WelcomeTexts2[i], 40);
	}
	
	/// <summary>
	/// Ids outside 1..5 leave the current text unchanged.
	/// </summary>
	void SetText( int text_id) {
		if(text_id == 1)
			StandbyText.text = WrapTxt(WelcomeText.text, 40);
		
		if(text_id == 2)
			StandbyText.text = WrapTxt(FishText.text, 40);
		
		if(text_id == 3)
			StandbyText.text = WrapTxt(FoodText.text, 40);
		
		if(text_id == 4)
			StandbyText.text = WrapTxt(AkwariumText.text, 40);
		
		if(text_id == 5)
			StandbyText.text = WrapTxt(GravelText.text, 40);
	}
	
	void ShowText ( bool flag) {
		StandbyText.gameObject.SetActiveRecursively(flag);
	}
	
	/// <summary>
	/// Greedy word wrap. It scans characters and keeps in pEnd the position just after the last
	/// break character. When a line exceeds width, it cuts there and resumes scanning from that
	/// point. A trailing space, newline or tab is dropped; other break characters stay at the end
	/// of the line. Example with width 5: "aaa bbb ccc" becomes "aaa\nbbb\nccc".
	/// </summary>
	string WrapTxt(string text, int width)
    {
        int LengthOfText = text.Length;
        int pos = 0;
        int pStart = 0, pEnd = 0;
        int line = 0;
        string result = string.Empty;
        const string LINESTOP = " ;:\n\t,.-()@#&?"; //These are all known characters that can be used to split text between words.
        const string JUMPWORDS = " \n\t"; //Can be omited if you wish to leave the splitter on the end of the text.
        bool ToJump = false;
        while (pos < LengthOfText)
        {
            char Letter = text.Substring(pos, 1)[0]; //Break the text down to one char.
            pos++;
            line++;
            if (LINESTOP.IndexOf(Letter) >= 0)
            {
                pEnd = pos;
                if (JUMPWORDS.IndexOf(Letter) >= 0) ToJump = true; else ToJump = false;
            }

            if (line > width)
            {
                // With no break character since pStart, pEnd becomes pStart + width, a hard cut of
                // exactly width characters.
                if (pEnd <= pStart) pEnd = pos - 1;
                if (result.Length > 0) result += "\n";
                if (ToJump)
                    result += text.Substring(pStart, pEnd - pStart - 1); //This is for breaking at spaces.
                else
                    result += text.Substring(pStart, pEnd - pStart); //This is for wordwrapping.
                pos = pEnd;
                pStart = pos;
                line = 0;
                ToJump = false;
            }
        }
        // Appends whatever remains after the last cut.
        if (pStart < pos)
        {
            if (pEnd <= pStart) pEnd = pos;
            if (result.Length > 0) result += "\n";
            result += text.Substring(pStart, pos - pStart);
        }
        return result;
    }
}
