using UnityEngine;

public class ExtrasCtrl : MonoBehaviour
{
	public ExtrasCtrl()
	{
	}
	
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
		// The path is built from the current user name. Process.Start opens that folder with the
		// shell.
		string userName = System.Environment.UserName;
		System.Diagnostics.Process.Start(@"c:\Users\" + userName + @"\Documents");
	}
	
	private void OnBtnArt()
	{
		Global.mainCtrl.openArtGallery();
	}
}
