/*
 * Drives a treasure plot that agents dig up once. prepareForDig spreads the job's progress over
 * the chest animation, and OnDigProgress steps the chest sprite and progress bar. onDigDone marks
 * the plot dug and pays out according to treasureType. Until digging starts, the chest glows every
 * glowTime seconds of unpaused time. A map piece already recorded for the active profile is shown
 * as dug as soon as the scene loads.
 */
using UnityEngine;
public class treasureJobs : JobPrefab
{	
	private UIManager uiManager;
	private LevelManager levelManager;	
	public OBLEVIOAnimatedSprite baseSprite0;
	private int spriteFrameCount;
	private float progressPerFrame;
	public GameObject progressBarBg;
	public OBLEVIOAnimatedSprite progressBar;
	public RisingTextEffect mapPieceEffect;
	public OBLEVIOFadeEffect mapPieceGlowFade;
	public RisingTextEffect moneyAddEffect;
	public RisingTextEffect seedsAddEffect;
	public RisingTextEffect suppliesAddEffect;
	public OBLEVIOAudioTransmitter chestOpenSFX;
	public TreasureType treasureType;
	public int treasureAmount;
	public int mapIndex;
	public GameObject iconBlocked;
	public OBLEVIOFadeEffect glowFadeEffect;
	private float glowTime = 12f;
	private float glowCounter = 0f;
	[HideInInspector]
	public bool isDug;
	private bool isPaused;
	private bool useGlow = true;
	
	
	private void OnNewSceneLoadedSubCall()
	{
		levelManager = Global.levelManager;
		uiManager = (UIManager)FindObjectOfType(typeof(UIManager));
		if(treasureType == TreasureType.mapPiece)
		{
			// The profile's mapsFound array is indexed by mapIndex.
			if(Global.profileManager.getDataBool("mapsFound", Global.profileManager.getActiveProfileIndex())[mapIndex])
			{
				// Shows the final frame; setDigDone also counts it in treasuresDugCount and
				// deactivates the plot, as a finished dig does.
				spriteFrameCount = baseSprite0.getFrameCount() - 1;
				setDigDone();
			}
		}
	}
	private void OnScenePause(bool state)
	{
		isPaused = state;
	}
	private void Update()
	{
		if(!isPaused && useGlow)
		{
			// Only unpaused time counts; every 12 seconds by default the counter resets and the
			// glow fade plays once.
			glowCounter += Time.deltaTime;
			if(glowCounter >= glowTime)
			{
				glowCounter = 0f;
				glowFadeEffect.Play();
			}
		}
	}
	private void setBlockedIconVisible(bool state)
	{
		// Once dug, the blocked icon is left as it is.
		if(isDug)
		{
			return;
		}
		if(iconBlocked != null)
		{
			iconBlocked.renderer.enabled = state;
		}
	}
	private void updateProgBar(float progressPercent)
	{
		progressBar.setFrame(Mathf.RoundToInt(progressPercent));
	}
	//Events--------------------------------------------
	public void placeElement(Plot plotObj)
	{
		baseElementDone = true;
		controllingPlot = plotObj;
		controllingPlot.elementType = elementType;
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;	
	}
	public void prepareForDig(Plot plotObj)
	{
		spriteFrameCount = baseSprite0.getFrameCount() - 1;
		// The last frame is kept for the opened chest, so progress spreads over the frames before
		// it: 5 frames give spriteFrameCount 4 and 25 percent per frame. This must run before
		// OnDigProgress, which divides by this value.
		progressPerFrame = 100f/spriteFrameCount;
		progressBarBg.renderer.enabled = true;
		progressBar.renderer.enabled = true;
		// The bar starts at the plot's current progress rather than zero, and the idle glow stops.
		progressBar.setFrame(Mathf.RoundToInt(controllingPlot.getJobProgress()));
		useGlow = false;
	}
	public void onDigDone()
	{
		controllingPlot.releaseAgents();
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		setDigDone();
		//play rising text effect
		switch(treasureType)
		{
			case TreasureType.money:
				chestOpenSFX.Play();
				playMoneyEffect();
				break;
			case TreasureType.seeds:
				chestOpenSFX.Play();
				playSeedsEffect();
				break;
			case TreasureType.supplies:
				chestOpenSFX.Play();
				playSuppliesEffect();
				break;
			case TreasureType.mapPiece:
				chestOpenSFX.Play();
				playMapPieceEffect();
				break;
			
		}
	}
	private void setDigDone()
	{
		isDug = true;
		useGlow = false;
		levelManager.treasuresDugCount++;
		controllingPlot.setActiveState(false);
		uiFunction = "deselectAllPlots";
		baseSprite0.setFrame(spriteFrameCount);
	}
	public void onDigCancel()
	{
		progressBarBg.renderer.enabled = false;
		progressBar.renderer.enabled = false;
		controllingPlot.releaseAgents();
		// Costs are refunded without the plot argument and before cancelActiveJob, which gets
		// false here; useGlow resumes the idle glow.
		controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo);
		controllingPlot.cancelActiveJob(false);
		useGlow = true;
	}
	public void OnDigProgress()
	{
		float progressPercent = controllingPlot.getJobProgress();
		// With 25 percent per frame, 60 percent gives frame round(2.4) = 2; the guard keeps the
		// final frame for setDigDone.
		int setFrame = Mathf.RoundToInt(progressPercent/progressPerFrame);
		if(setFrame < spriteFrameCount)
		{
			baseSprite0.setFrame(setFrame);
		}
		updateProgBar(progressPercent);
	}
	
	private void playMoneyEffect()
	{
		// Shows the amount as rising text such as "+50" and adds the same treasureAmount of money
		// to the level.
		moneyAddEffect.setText("+" + treasureAmount);
		moneyAddEffect.Play();
		controllingPlot.levelManager.addResourceAmount(ResourceType.money, treasureAmount);
	}
	private void playSeedsEffect()
	{
		seedsAddEffect.setText("+" + treasureAmount);
		seedsAddEffect.Play();
		controllingPlot.levelManager.addResourceAmount(ResourceType.seeds, treasureAmount);
	}
	private void playSuppliesEffect()
	{
		suppliesAddEffect.setText("+" + treasureAmount);
		suppliesAddEffect.Play();
		controllingPlot.levelManager.addResourceAmount(ResourceType.supplies, treasureAmount);
	}
	private void playMapPieceEffect()
	{
		mapPieceEffect.Play();
		mapPieceGlowFade.Play();
		// A map piece adds no resource; it only flags the UI manager with the found map's index.
		uiManager.mapFound = true;
		uiManager.mapFoundIndex = mapIndex;
	}
}
