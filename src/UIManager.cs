using UnityEngine;

/// <summary>
/// main class for the level mode UI.
/// holds objects of all UI managers, to aknowledge communication between them and level code
/// </summary>
public class UIManager : MonoBehaviour 
{
	/// <summary>
	/// indicated the the level is executed by the playe
	/// </summary>
	[HideInInspector]
	public bool levelStarted;
	
	/// <summary>
	/// indicates the timer ticking. will be played as soon the play has started the level
	/// </summary>
	public OBLEVIOAudioTransmitter timeStartSFX;
		
	[HideInInspector]
	public LevelManager levelManager;//internal level manager to adress the alle objects in the mlevel
	public UITimeManager uiTimeManager;//the time manager for the level mode
	public UIResourceManager uiResourceManager;//resource manager for displaying the resources
	public UISelectManager uiSelectManager; //UI tool manager for leveldesign in game
	
	public OBLEVIOFadeEffect tutFirstMoveBg; //animated background for first move tut
	public OBLEVIOFadeEffect tutFristMoveText0; //first text object for the firstMove tooltip
	public OBLEVIOFadeEffect tutFristMoveText1; //second text object for the firstMove tooltip
	
	/*
	 * level done UI Logic
	 */
	public GameObject lvlDoneDialog; //the dialog to finish te level and to guid to story/level menu
	public Animation lvlDoneShakeAnim; //animation of the done dialog
	
	/// <summary>
	/// time ticker ui medal 1
	/// </summary>
	public OBLEVIOMovement medalMoveGold; 
	public OBLEVIOMovement medalMoveSilver;
	public OBLEVIOMovement medalMoveBronze;
	
	public OBLEVIOAudioTransmitter bronzeSFX;
	public OBLEVIOAudioTransmitter silverSFX;
	public OBLEVIOAudioTransmitter goldSFX;
	
	public ParticleSystem bronzeParticle;
	public ParticleSystem silverParticle;
	public ParticleSystem goldParticle;

	/// <summary>
	/// the text texture depending on language for level done sequence. including line breaks
	/// </summary>
	public Texture lvlDoneText_BR;
	/// <summary>
	/// the text texture depending on language for level done sequence. including line breaks
	/// </summary>
	public Texture lvlDoneText_DE;
	/// <summary>
	/// the text texture depending on language for level done sequence. including line breaks
	/// </summary>
	public Texture lvlDoneText_EN;
	/// <summary>
	/// the text texture depending on language for level done sequence. including line breaks
	/// </summary>
	public Texture lvlDoneText_ES;
	/// <summary>
	/// the text texture depending on language for level done sequence. including line breaks
	/// </summary>
	public Texture lvlDoneText_FR;
	/// <summary>
	/// the text texture depending on language for level done sequence. including line breaks
	/// </summary>
	public Texture lvlDoneText_IT;
	/// <summary>
	/// the text texture depending on language for level done sequence. including line breaks
	/// </summary>
	public Texture lvlDoneText_NL;
	
	public GameObject lvlDoneTextObj; //the obj with the animation for the done sequence
	
	public Animation lvlDoneAnim; //animation of the level done logo
	public OBLEVIOEffect lvlDoneEffect; //the effect of the level done logo
	public GameObject lvlDoneInputBlocker; //a collider that blocks input off plots etc while the level done sequence is being displayed
	
	[HideInInspector]
	public bool mapFound; //indicates wether a "hidden?" map piece was found during the level
	[HideInInspector]
	public int mapFoundIndex; //stores the map index for when the level info will be addressed again
	
	public GameObject trophyAchievedParent;
	public OBLEVIOFadeEffect[] trophyAchievedEffects; //status icons for each trophy, indicate wether this trophy was gained during the level
	public OBLEVIOText trophyAchievedText;
	
	public GameObject helpBtn;
	
	// Use this for initialization
	void OnNewSceneLoaded () 
	{
		levelManager = Global.levelManager;		
		
		uiTimeManager.OnUIManagerInitialized();
		
		uiResourceManager.OnUIManagerInitialized();
		
		uiSelectManager.OnUIManagerInitialized();

		// An unlisted language leaves the material's current texture on the done text.
		switch(Global.gameLanguage)
		{
		case "BR":
			lvlDoneTextObj.renderer.material.SetTexture("_MainTex",lvlDoneText_BR);
			break;
		case "DE":
			lvlDoneTextObj.renderer.material.SetTexture("_MainTex",lvlDoneText_DE);
			break;
		case "EN":
			lvlDoneTextObj.renderer.material.SetTexture("_MainTex",lvlDoneText_EN);
			break;
		case "ES":
			lvlDoneTextObj.renderer.material.SetTexture("_MainTex",lvlDoneText_ES);
			break;
		case "FR":
			lvlDoneTextObj.renderer.material.SetTexture("_MainTex",lvlDoneText_FR);
			break;
		case "IT":
			lvlDoneTextObj.renderer.material.SetTexture("_MainTex",lvlDoneText_IT);
			break;
		case "NL":
			lvlDoneTextObj.renderer.material.SetTexture("_MainTex",lvlDoneText_NL);
			break;
		}
		
		// The help button is only kept in the isCE build and never for bonus levels.
		if(!Global.mainCtrl.isCE || levelManager.levelType == LevelType.bonus) {
			helpBtn.SetActive(false);
		}
	}
	
	public int getLevelNumber()
	{
		return levelManager.levelNumber;
	}
	
	void OnBtnHelp() {
		Global.mainCtrl.openLevelMenu();
		Global.mainCtrl.openStrategyGuide(levelManager.levelNumber, true);
	}

	public void setLevelStarted(bool state)
	{
		levelStarted = state;
		
		if(levelStarted)
		{
			hideFirstMoveTut();
			timeStartSFX.Play();
		}
	}
	
	public void showFirstMoveTut()
	{
		tutFirstMoveBg.setDirectionIndex(0);
		tutFirstMoveBg.PlayFromCurrentState();
		tutFristMoveText0.setDirectionIndex(0);
		tutFristMoveText0.PlayFromCurrentState();
		tutFristMoveText1.setDirectionIndex(0);
		tutFristMoveText1.PlayFromCurrentState();
	}
	
	public void hideFirstMoveTut()
	{
		tutFirstMoveBg.setDirectionIndex(1);
		tutFirstMoveBg.PlayFromCurrentState();
		tutFristMoveText0.setDirectionIndex(1);
		tutFristMoveText0.PlayFromCurrentState();
		tutFristMoveText1.setDirectionIndex(1);
		tutFristMoveText1.PlayFromCurrentState();
	}
	
	public void updateUIResource(ResourceType useType,int newAmount,int newAvailableAmount)
	{
		uiResourceManager.updateUIResource(useType,newAmount,newAvailableAmount);
		uiSelectManager.OnLevelResourcesUpdated();
	}
		
	public int getResourceAmount(ResourceType useType)
	{
		return levelManager.getResourceAmount(useType);
	}
	
	public int getResourceAvailableAmount(ResourceType useType)
	{
		return levelManager.getResourceAvailableAmount(useType);
	}
	
	public bool getEcoActive()
	{
		return levelManager.isEcoActive;
	}
	
	public bool getHappyActive()
	{
		return levelManager.isHappyActive;
	}
	
	public void setSelectedPlot(Plot usePlot)
	{
		uiSelectManager.setSelectedPlot(usePlot);
	}
	
	public Plot getSelectedPlot()
	{
		return uiSelectManager.getSelectedPlot();
	}
	
	public void deselectAllPlots()
	{
		uiSelectManager.deselectAllPlots();
	}
	
	public UISelectPaneType getPaneType()
	{
		return uiSelectManager.getPaneType();
	}
	
	public void disableUISelectBtns(int[] indices)
	{
		uiSelectManager.disableBtns(indices);
	}
	
	/// <summary>
	/// called when the level goal will be fulfilled
	/// </summary>
	public void OnLevelDone()
	{
		uiTimeManager.OnLevelDone();
		// Done sequence timing: the effect starts 1.5 s after the goal, and the dialog opens 4.5 s
		// later, 6 s after the goal in total.
		Invoke("continueLevelDoneSequence",1.5f);
	}
	
	public void continueLevelDoneSequence()
	{
		playLvlDoneEffect();
		Invoke("openDoneDialog",4.5f);
	}
	
	private void playLvlDoneEffect()
	{
		Global.musicManager.stopAllMusic(1f);
		
		// The logo and effect are moved to the origin to appear; z 2 keeps the effect behind the
		// logo.
		lvlDoneAnim.transform.localPosition = new Vector3(0,0,0);
		lvlDoneAnim.Play();
		
		lvlDoneEffect.transform.localPosition = new Vector3(0,0,2);
		lvlDoneEffect.Play();
		
		levelManager.OnLevelDoneEffect();
	}

	public void openDoneDialog()
	{
		// The dialog is shown by moving it to x,y 0 and hidden by moving it to y 30, keeping its
		// depth.
		lvlDoneDialog.transform.position = new Vector3(0,0,lvlDoneDialog.transform.position.z);
		
		playMedalEffect();
	}
	
	private void playMedalEffect()
	{
		// Medals appear 1.3 s apart; shake and particles follow each medal by playDelay, e.g. the
		// silver shake at 1.8 + 0.3 = 2.1 s.
		float time0 = 0.5f;
		float time1 = 1.8f;
		float time2 = 3.1f;
		
		float playDelay = 0.3f;
		
		// On easy only the gold medal plays, at the first slot, regardless of the time medal
		// earned.
		if(Global.profileManager.getDataDifficulty(Global.profileManager.getActiveProfileIndex()) == OBLEVIOProfileFieldDifficulty.easy)
		{//easy is different we just need a replay sequence
			medalMoveGold.Invoke("Play",time0);
			
			Invoke("playGoldAudio",time0);
			
			Invoke("playShakeAnim",time0 + playDelay);
			Invoke("playGoldParticle",time0 + playDelay);
			
			return;
		}
		
		// Each tier also replays the lower tiers in order, bronze first; any other medal type
		// plays nothing.
		timeMedalType levelMedalType = uiTimeManager.getTargetMedalType();
		
		if(levelMedalType == timeMedalType.gold)
		{
			medalMoveBronze.Invoke("Play",time0);
			medalMoveSilver.Invoke("Play",time1);
			medalMoveGold.Invoke("Play",time2);
			
			Invoke("playBronzeAudio",time0);
			Invoke("playSilverAudio",time1);
			Invoke("playGoldAudio",time2);
			
			Invoke("playShakeAnim",time0 + playDelay);
			Invoke("playShakeAnim",time1 + playDelay);
			Invoke("playShakeAnim",time2 + playDelay);
			
			Invoke("playBronzeParticle",time0 + playDelay);
			Invoke("playSilverParticle",time1 + playDelay);
			Invoke("playGoldParticle",time2 + playDelay);
		}
		
		if(levelMedalType == timeMedalType.silver)
		{
			medalMoveBronze.Invoke("Play",time0);
			medalMoveSilver.Invoke("Play",time1);
			
			Invoke("playBronzeAudio",time0);
			Invoke("playSilverAudio",time1);
			
			Invoke("playShakeAnim",time0 + playDelay);
			Invoke("playShakeAnim",time1 + playDelay);
			
			Invoke("playBronzeParticle",time0 + playDelay);
			Invoke("playSilverParticle",time1 + playDelay);
		}
		
		if(levelMedalType == timeMedalType.bronze)
		{
			medalMoveBronze.Invoke("Play",time0);
			
			Invoke("playBronzeAudio",time0);
			
			Invoke("playShakeAnim",time0 + playDelay);
			
			Invoke("playBronzeParticle",time0 + playDelay);
		}
	}
	
	private void playBronzeAudio()
	{
		bronzeSFX.Play();
	}
	
	private void playSilverAudio()
	{
		silverSFX.Play();
	}
	
	private void playGoldAudio()
	{
		goldSFX.Play();
	}
	
	private void playBronzeParticle()
	{
		bronzeParticle.Play();
	}
	
	private void playSilverParticle()
	{
		silverParticle.Play();
	}
	
	private void playGoldParticle()
	{
		goldParticle.Play();
	}
		
	private void playShakeAnim()
	{
		lvlDoneShakeAnim.Play();
	}
	
	public void closeDoneDialog()
	{
		lvlDoneDialog.transform.position = new Vector3(0,30,lvlDoneDialog.transform.position.z);
	}
	
	public void indicateTrophyAchieved(string useString)
	{
		trophyAchievedText.setText(useString);
		trophyAchievedParent.transform.position = new Vector3(-2.3f,7.2f,trophyAchievedParent.transform.position.z);
		
		foreach(OBLEVIOFadeEffect fadeEffect in trophyAchievedEffects)
		{
			fadeEffect.Play();
		}
		
		// After 3 s the fade effects are played again from their current state to fade the trophy
		// notice back out.
		Invoke("clearTrophyAchieved",3.0f);
	}
	
	private void clearTrophyAchieved()
	{
		foreach(OBLEVIOFadeEffect fadeEffect in trophyAchievedEffects)
		{
			fadeEffect.PlayFromCurrentState();
		}
	}
}
