/*
 * Switches the game's text to another language file and pushes the new strings into every live
 * object that holds text. Global.gameText is reloaded first because each later step reads from it.
 * Then tagged text objects, the task manager, job names, the selected plot's panel and the
 * resource display are refreshed in that order.
 */
using UnityEngine;
using System;

public class ChangeTextLanguage : MonoBehaviour {
	
	public void changeTextFile(string useFile){
		Global.gameText.textFile = useFile;
		Global.gameText.loadText();
		
		OBLEVIOText[] tmpTexts = (OBLEVIOText[])FindObjectsOfType (typeof(OBLEVIOText));
		print(tmpTexts.Length);
		foreach(OBLEVIOText thisText in tmpTexts){
			// Only texts whose ID contains the "getTextFromID->" marker are re-set, by passing
			// that ID back into setText; all other texts keep their current string.
			if(thisText.getTextID().Contains("getTextFromID->")){
				thisText.setText(thisText.getTextID());
			}
		}
		
		TaskManager tmpTask = (TaskManager)FindObjectOfType (typeof(TaskManager));
		if(tmpTask != null){
			// RequireReceiver makes Unity log an error if no OnNewSceneLoaded method receives the
			// message.
			tmpTask.SendMessage("OnNewSceneLoaded",SendMessageOptions.RequireReceiver);
		}
		
		JobPrefab[] tmpJobs = (JobPrefab[])FindObjectsOfType(typeof(JobPrefab));
		foreach(JobPrefab thisJob in tmpJobs){
			thisJob.nameText = Global.gameText.getText(thisJob.nameTextID);
		}
		
		UISelectManager tmpSelect = (UISelectManager)FindObjectOfType (typeof(UISelectManager));
		if(tmpSelect != null){
			// Re-selecting the same plot refreshes the selection UI; with nothing selected this
			// step is skipped.
			if(tmpSelect.getSelectedPlot() != null){
				tmpSelect.setSelectedPlot(tmpSelect.getSelectedPlot());
			}
		}

		UIResourceManager tmpResource = (UIResourceManager)FindObjectOfType (typeof(UIResourceManager));
		if(tmpResource != null){
			tmpResource.SendMessage("updateAllResources",SendMessageOptions.RequireReceiver);
		}
	}
	
	// Listens to buttons
	private void OnBtnEnglish(){
		changeTextFile("/gameTextEN.txt");
	}
	private void OnBtnDutch(){
		changeTextFile("/gameTextNL.txt");
	}
	private void OnBtnFrench(){
		changeTextFile("/gameTextFR.txt");
	}
	private void OnBtnGerman(){
		changeTextFile("/gameTextDE.txt");
	}
	private void OnBtnJapanese(){
		changeTextFile("/gameTextJP.txt");
	}
	private void OnBtnItalian(){
		changeTextFile("/gameTextIT.txt");
	}
	private void OnBtnPortuguese(){
		changeTextFile("/gameTextBR.txt");
	}
	private void OnBtnSpanish(){
		changeTextFile("/gameTextES.txt");
	}
}
