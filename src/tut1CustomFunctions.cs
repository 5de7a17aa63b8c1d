using UnityEngine;



public class tut1CustomFunctions : MonoBehaviour {

	//track the tutorialManager
	public TutorialManager tutorialManager;
	
	//track the mouse icon anim
	public Animation mouseIconAnim;
	
	//play money bags on panel 1
	
	public Plot[] moneyBagPlots;
	
	//play mousAnim on panel 2
	
	//once panel 2 is shown, track if all money bags are gathered
	
	private void OnPanel1Activated(){
		//force day change
		Global.levelManager.OnDayEnd();
		
		//disable money bag inputs
		Invoke("deactivateMoneyBags",0.1f);
	}
	
	private void deactivateMoneyBags(){
		//set over to all money bags
		foreach (Plot plot in moneyBagPlots){
		// Each plot must hold an active money bag here, otherwise bag is null.
		moneyBag bag= plot.getActiveMoneyBag();
			
		bag.inputCtrl.setInputActiveState(false);	
			
		}
	}
	
	
	
	private void OnPanel2Activated(){
		//prevent ui access, disable action bar
		Global.levelManager.uiManager.uiSelectManager.plotsSelectable=false;
		//play mouse ani
		mouseIconAnim.Play();
		
		//set over to all money bags
		foreach (Plot plot in moneyBagPlots){
		moneyBag bag= plot.getActiveMoneyBag();
			
		bag.inputCtrl.setInputActiveState(true);	
			
		}
	}
	
	private void checkMoneyBagsRemoved(){
		bool checkedExists=false;
		
		//check all plots for money bags
		foreach (Plot plot in moneyBagPlots){
			// Any remaining bag keeps the panel open.
			if(plot.getMoneyBagExist()){
				checkedExists=true;	
			}
		}
		
		
		//again the arrow away.
		if(!checkedExists){
			//advanced screeen
			tutorialManager.advanceToNextPanel();
			
			//allow ui selection access
			Global.levelManager.uiManager.uiSelectManager.plotsSelectable=true;
		}
	}
	
	
	//reset scene controller ouput funcs.
	private void OnTutorialEnd(){
		// Restores plot selection in case the tutorial ends before all bags are gathered.
		Global.levelManager.uiManager.uiSelectManager.plotsSelectable=true;
	}
	
}
