/*
 * Loads a tab-separated table of text IDs and strings from the data folder and looks strings up by
 * ID. Awake picks the file. On mobile it uses the system language, keeping the English default for
 * unlisted languages. Otherwise it uses the second line of config.txt, and with no mainCtrl the
 * inspector's textFile is kept. getText returns text unchanged unless it carries the lookup
 * prefix, which getTextFromIDTag gives to callers.
 */
using UnityEngine;
using System.IO;

public class OBLEVIOGameText : MonoBehaviour {
	public OBLEVIOMainCtrl mainCtrl;
	
	public string textFile = "/gameTextEN.txt";
	
	string[] gameStringIDs;
	string[] gameStrings;
	
	string getTextFromIDString = "getTextFromID->";
	
	public bool stripDoubleQuotes;
	
	void Awake() {
		if (mainCtrl != null) {
			if (mainCtrl.isMobilePlatform) {
				switch (Application.systemLanguage) {
					case SystemLanguage.English:
						this.textFile = "/gameTextEN.txt";
						break;
					case SystemLanguage.Dutch:
						this.textFile = "/gameTextNL.txt";
						break;
					case SystemLanguage.French:
						this.textFile = "/gameTextFR.txt";
						break;
					case SystemLanguage.German:
						this.textFile = "/gameTextDE.txt";
						break;
					case SystemLanguage.Italian:
						this.textFile = "/gameTextIT.txt";
						break;
					case SystemLanguage.Portuguese:
						this.textFile = "/gameTextBR.txt";
						break;
					case SystemLanguage.Spanish:
						this.textFile = "/gameTextES.txt";
						break;	
				}
			} else {
				using (StreamReader sr = File.OpenText(Application.dataPath + "/config.txt")) {
					sr.ReadLine(); // fullscreen
					Global.gameLanguage = sr.ReadLine();
				}
				this.textFile = "/gameText" + Global.gameLanguage + ".txt";
			}
		}
		
		this.loadText();
	}
	
	public void loadText() {
		string filePath = Application.dataPath + textFile;
		string splitTag = "\t";
		char[] splitChars = splitTag.ToCharArray();
		using (System.IO.StreamReader sr = File.OpenText(filePath)) {
			// The format is an info line, a count N, then N lines of ID, tab, text. Every line
			// needs a tab, and only the first two fields are used.
			sr.ReadLine(); // first line is info
			int numLinesEN = System.Convert.ToInt32(sr.ReadLine());  
			gameStringIDs = new string[numLinesEN];
			gameStrings = new string[numLinesEN];
			for (int i = 0; i<numLinesEN; i++) {
				string inputString = sr.ReadLine();
				if (stripDoubleQuotes) {
					// Quotes are stripped before replaceTags, so quotes produced from <'> survive.
					inputString = inputString.Replace("\"", string.Empty);
				}
				string[] stringArr = inputString.Split(splitChars);
				gameStringIDs[i] = stringArr[0];
				gameStrings[i] = this.replaceTags(stringArr[1]);
			}
		}
	}
	
	string replaceTags(string sourceString) {
		sourceString = sourceString.Replace("<NL>", "\n");
		sourceString = sourceString.Replace("<'>", "\"");
		return sourceString;	
	} 
	
	public string getTextFromIDTag() {
		return this.getTextFromIDString;	
	}
	
	public string getText(string stringID) {
		
		if (!stringID.Contains(this.getTextFromIDString)) {
			return stringID;	
		}
		
		// The prefix is assumed to start the string, so "getTextFromID->menuPlay" becomes
		// "menuPlay". IDs are matched in file order, so the first of any duplicates wins; an
		// unknown ID returns "???" with a warning.
		stringID = stringID.Remove(0, this.getTextFromIDString.Length);
		string textToReturn = "???";
		bool idFound = false;
		int indexToUse = 0;
		for(int i = 0; i<gameStringIDs.Length; i++) {
			if (gameStringIDs[i].Equals(stringID)) {
				indexToUse = i;
				idFound = true;
				break;	
			}
		}
		if (!idFound) {
			Debug.LogWarning("textID: \"" + stringID + "\" does not exist -> object: " + gameObject.name);
		} else {
			textToReturn = this.gameStrings[indexToUse];
		}
		
		return textToReturn;
	}
}
