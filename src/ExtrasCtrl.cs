using UnityEngine;

public class ExtrasCtrl : MonoBehaviour
{
	private void openMainMenu()
	{
		Global.mainCtrl.openMainMenu();
	}
	
	private void OnBtnSG()
	{
		// The strategy guide opens at level 1.
		Global.mainCtrl.openStrategyGuide(1, false);
	}
	
	private void OnBtnChallenges()
	{
		Global.mainCtrl.openChallenges();
	}
	
	private void OnBtnExplorer()
	{
		// The system gives the user's documents folder. Process.Start opens that folder with the
		// shell.
		System.Diagnostics.Process.Start(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments));
	}
	
	private void OnBtnArt()
	{
		Global.mainCtrl.openArtGallery();
	}
}
