using UnityEngine;

public class LoadingTextss : MonoBehaviour {

	
public bool DEMO;
	public string[] LoadingTexts;
	
	public Texture2D LoadingScreen;
	public Texture2D LoadingScreenDemo;
	
	

	// Use this for initialization
	void Start () {


		print("quit ok ? " + PlayerPrefs.GetInt("QuitWasOK", 1));
		
		if (PlayerPrefs.GetInt("QuitWasOK", 1) == 0)
		{
			
			int ErrorCount = PlayerPrefs.GetInt("ErrorCount");
			
			print("error times = " + ErrorCount);
			
			ErrorCount++;
			PlayerPrefs.SetInt("ErrorCount", ErrorCount);
			
			print("error times = " + PlayerPrefs.GetInt("ErrorCount"));
			
			if (PlayerPrefs.GetInt("ErrorCount") >= 3)
			{
				
				print("Open feedback dialog");
				
				EtceteraBinding.showAlertWithTitleMessageAndButtons("Crash Report", "Ooops. Looks like our game has just crashed. Would you like to send a crash report to us?", "No", "Yes");
				
			}
			
		}
		

		
		
		
		
		PlayerPrefs.SetInt("Demo", 0);
		if (DEMO)
		PlayerPrefs.SetInt("Demo", 1);

		
		int numer = Random.Range(0, LoadingTexts.Length);
		string tekst = WrapTxt(LoadingTexts[numer], 40);
		
		
		PlayerPrefs.SetString("Loading Texts Los", tekst);
		
		TextMesh t = (TextMesh)GetComponent(typeof(TextMesh));
		
		t.text = tekst;
		
		
		Invoke("LoadLevel", 2.0f);
	
	}
	
	
	void LoadLevel() {
				if (DEMO)
					Application.LoadLevel(2);
				else
					Application.LoadLevel(1);

	}
	 string WrapTxt(string text, int width)
	    {
	        int textSize = text.Length;        
	        int iPos = 0;
	        int iWordStart = 0;
	        int lineLength = 0;
	        int lastBreakingChar = 0;
	        string targetText = string.Empty;
	        string breakingChars = " ;:\n\t,.-()@#&?";
	        string blanks = " \n\t";
	        bool lastBlank = false;

	        while (iPos < textSize)
	        {
	            // Get the first character in the text
	            string nextChar = text.Substring(iPos, 1);
	            iPos++;
	            lineLength++;

	            // If a breaking characted then set this as the last break character
	            if (breakingChars.IndexOf(nextChar) >= 0)
	            {
	                lastBreakingChar = iPos;
	                if (blanks.IndexOf(nextChar) >= 0)
	                    lastBlank = true;
	                else
	                    lastBlank = false;  // Otherwise it is a line breaking character.
	            }

	            // If the line length is greater than the preset width then its a wrap
	            if (lineLength > width)
	            {
	                // If there has been no breaking character since the beginning of the current line
	                // set it back to the end of the previous character.
	                if (lastBreakingChar <= iWordStart)
	                    lastBreakingChar = iPos - 1;

	                if (targetText.Length > 0)
	                    targetText += "\n";

	                if (lastBlank)
	                    targetText += text.Substring(iWordStart, lastBreakingChar - iWordStart - 1);    // Skip the trailing blank.
	                else
	                    targetText += text.Substring(iWordStart, lastBreakingChar - iWordStart);

	                iPos = lastBreakingChar;
	                iWordStart = iPos;

	                lineLength = 0;
	                lastBlank = false;
	            }
	        }

	        // Process whatever is remaining.
	        if (iWordStart < iPos)
	        {
	            if (lastBreakingChar <= iWordStart)
	                lastBreakingChar = iPos;

	            if (targetText.Length > 0)
	                targetText += "\n";

	            targetText += text.Substring(iWordStart, iPos - iWordStart);
	        }

	        return targetText;
	    }
}
