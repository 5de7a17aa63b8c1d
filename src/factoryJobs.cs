/*
 * Runs a factory on a plot through its construction, three upgrade levels, demolition and supplies
 * jobs. Construction cross-fades spritePre into sprite0, and each upgrade swaps in sprite1,
 * sprite2 or sprite3 and moves the upgrade pad to the matching frame. The factory has a fixed
 * happiness of -25, shown on a sign only while levelManager.isHappyActive is set. The demolition
 * refund is half the construct cost plus half of each upgrade reached so far. When a supplies job
 * finishes, the first agent at the plot gets a fifth of the job's first cost as supplies, and the
 * two supply job points are freed again. controllingPlot is used throughout and must already be
 * set when these methods run.
 */
using UnityEngine;

public class factoryJobs : JobPrefab {
  public GameObject spritePre;
  public GameObject sprite0;
  public GameObject sprite1;
  public GameObject sprite2;
  public GameObject sprite3;
  public GameObject spriteGround;
  public OBLEVIOAudioTransmitter dropOnPlotSfx;
  public GameObject progressBarBg;
  public OBLEVIOAnimatedSprite progressBar;
  public GameObject sign;
  public OBLEVIOText signText;
  public OBLEVIOAnimatedSprite upgradePad;
  
  public ParticleSystem constructParticle;
  public OBLEVIOEffect constructDoneEffect;
  public OBLEVIOEffect upgradeDoneEffect;
  public OBLEVIOEffect suppliesDoneEffect;
  
  public OBLEVIOAnimatedSprite suppliesAnim;
  public OBLEVIOAudioTransmitter suppliesSfx;
  
  public GameObject iconBlocked;
  public Texture iconConstruct;
  public Texture IconUpgrade;
  public Texture iconSupplies;
  public Texture iconDemolish;
  
  public int[] supplies1PerLevel = new int[] {50, 100, 200, 300};
  public int[] supplies2PerLevel = new int[] {100, 200, 400, 600};
  public int[] supplies3PerLevel = new int[] {200, 400, 800, 1200};
  
  void OnNewSceneLoadedSubCall() {
    // The sign shows happiness, so it appears only when the level has happiness active.
    if(controllingPlot.levelManager.isHappyActive) {
      sign.renderer.enabled = true;
      signText.renderer.enabled = true;
    }
    //Note, first image is "empty pad", so an initial position of zero
    upgradePad.setFrame(structureLevel);
    
    // Happiness and the refund are rebuilt from the type and structureLevel, so an upgraded
    // factory that is loaded gets the upgrade refunds too.
    calculateBaseHappy();
    calculateReturnResourceAmount();
  }
  void calculateReturnResourceAmount() {
    
    JobsHolder jobsHolder = new JobsHolder();
    string jobName = elementType.ToString();
    // For example, the construct job name is elementType followed by "Construct", and the upgrade
    // jobs add "Upgrade1" to "Upgrade3".
    int constructCost = jobsHolder.getJobInfo(jobName + "Construct").costAmounts[0];
    demoResourceReturnAmount = Mathf.RoundToInt(constructCost * 0.5F);
    //Loop through the upgrade levels to add the returns for everything
    for(int i = 1; i <= structureLevel; i++) {
      int upgradeCost = jobsHolder.getJobInfo(jobName + "Upgrade" + i).costAmounts[0];
      demoResourceReturnAmount += Mathf.RoundToInt(upgradeCost * 0.5F);

    }
  }
  void setBlockedIconVisible(bool state) {
    if(iconBlocked != null) {
      iconBlocked.renderer.enabled = state;
    }
    // When happiness is off, the sign stays hidden whatever the block state is, and only the
    // blocked icon changes.
    if(controllingPlot.levelManager.isHappyActive) {
      if(state) {
        sign.renderer.enabled = false;
        signText.renderer.enabled = false;
      }
      else if(baseElementDone) {
        sign.renderer.enabled = true;
        signText.renderer.enabled = true;
      }
    }
  }
  
  void OnSetFinalHappy() {
    string happyText = getFinalHappy().ToString();
    //Because we support negative values, we want to show "-10" as "10"
    if(getFinalHappy() < 0) {
      happyText = happyText.Remove(0, 1);
    }
    signText.setText(happyText);
  }
  public void calculateBaseHappy() {
    setBaseHappy(-25);
  }
  
  void updateProgBar(float progressPercent) {
    progressBar.setFrame(Mathf.RoundToInt(progressPercent));
  }
  
  public void prepareForConstruct(Plot plotObj) {
    controllingPlot = plotObj;
    controllingPlot.elementType = elementType;
    baseElementDone = false;
    
    // Alpha 0 hides sprite0 and the supplies animation so that onConstructProgress fades them in
    // while spritePre fades out.
    Color spriteColor = new Color(1.0F, 1.0F, 1.0F, 0.0F);
    
    if(Application.isPlaying) {
      spritePre.renderer.enabled = true;
      sprite0.renderer.material.color = spriteColor;
      suppliesAnim.renderer.material.color = spriteColor;
      progressBarBg.renderer.enabled = true;
      progressBar.renderer.enabled = true;
      
      dropOnPlotSfx.Play();
      progressBarBg.renderer.material.SetTexture("_MainTex", iconConstruct);
      progressBar.setFrame(0);
    }
    sign.renderer.enabled = false;
    signText.renderer.enabled = false;
    // The upgrade pad stays hidden during construction and appears in onConstructDone.
    upgradePad.renderer.enabled = false;
  }
  
  public void onConstructStart() {
    if(constructParticle != null) {
      constructParticle.Play();
    }
  }
  
  public void onConstructDone() {
    if(Application.isPlaying) {
      addDemoResourcesForReturn(0.5F);
    }
    controllingPlot.releaseAgents();
    baseElementDone = true;
    
    Color spriteColor = new Color(1.0F, 1.0F, 1.0F, 1.0F);
    spriteGround.renderer.enabled = true;
    spritePre.renderer.enabled = false;
    // The sign is shown only in play mode and when happiness is active, the same rule as on scene
    // load.
    if(Application.isPlaying && controllingPlot.levelManager.isHappyActive) {
      sign.renderer.enabled = true;
      signText.renderer.enabled = true;
    }
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    upgradePad.renderer.enabled = true;
    //effect done
    if(constructParticle != null && Application.isPlaying) {
      constructParticle.Stop();
    }
    if(constructDoneEffect != null && Application.isPlaying) {
      constructDoneEffect.Play();
    }
    if(Application.isPlaying) {
      // Base happiness must be set before levelManager.calculateHappy runs, so the level total
      // includes the -25.
      calculateBaseHappy();
      controllingPlot.levelManager.calculateHappy();
      
      sprite0.renderer.material.color = spriteColor;
      suppliesAnim.renderer.material.color = spriteColor;
    }
  }
  
  public void onConstructCancel() {
    if(constructParticle != null) {
      constructParticle.Stop();
    }
    
    controllingPlot.cancelActiveJob(true);
    
    controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
    controllingPlot.releaseAgents();
    // After cancelling, reimbursing and releasing the agents, the plot is replaced through the
    // "plotEmptyDemo" job.
    controllingPlot.jobManager.requestJob("plotEmptyDemo", controllingPlot);
  }

  public void onConstructProgress(float progressPercent) {
    updateProgBar(progressPercent);
    
    //Alpha transition
    Color spriteColor = new Color(1.0F, 1.0F, 1.0F, progressPercent / 100.0F);
    // For example, at 40 percent sprite0 and the supplies animation get alpha 0.4 and spritePre
    // gets 0.6.
    sprite0.renderer.material.color = spriteColor;
    suppliesAnim.renderer.material.color = spriteColor;
    spriteColor = new Color (1.0F, 1.0F, 1.0F, (1.0F-spriteColor.a));
    spritePre.renderer.material.color = spriteColor;
  }
  
  public void prepareForUpgrade(Plot plotObj) {
    // An existing controllingPlot is kept, and plotObj is used only when none is set.
    if(controllingPlot == null) {
      controllingPlot = plotObj;
    }
    if(Application.isPlaying) {
      progressBarBg.renderer.material.SetTexture("_MainTex", IconUpgrade);
      progressBar.setFrame(0);
    }
    controllingPlot.setJobProgress(0.0F);
    progressBarBg.renderer.enabled = true;
    progressBar.renderer.enabled = true;
  }
  
  public void onUpgradeStart() {
    if(constructParticle != null) {
      constructParticle.Play();
    }
  }
  
  /// <summary>
  /// Shared end step for all three upgrades. It takes the new level, which the callers have already
  /// stored in structureLevel, moves the pad to the frame for that level and releases the agents.
  /// </summary>
  void onUpgradeDone(int structureLevel) {
    if(Application.isPlaying) {
      addDemoResourcesForReturn(0.5F);
    }
    baseElementDone = true;
    
    upgradePad.setFrame(structureLevel);
    upgradeDoneEffect.Play();
    
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    if(constructParticle != null && Application.isPlaying) {
      constructParticle.Stop();
    }
    controllingPlot.releaseAgents();
  }
  
  /// <summary>
  /// Each upgrade finisher hides the sprites of the earlier levels, shows the new level's sprite
  /// and then calls onUpgradeDone.
  /// </summary>
  public void onUpgrade1Done() {
    sprite0.renderer.enabled = false;
    sprite1.renderer.enabled = true;
    structureLevel = 1;
    onUpgradeDone(structureLevel);
  }
  public void onUpgrade2Done() {
    sprite0.renderer.enabled = false;
    sprite1.renderer.enabled = false;
    sprite2.renderer.enabled = true;
    structureLevel = 2;
    onUpgradeDone(structureLevel);

  }
  
  public void onUpgrade3Done() {
    sprite0.renderer.enabled = false;
    sprite1.renderer.enabled = false;
    sprite2.renderer.enabled = false;
    sprite3.renderer.enabled = true;
    structureLevel = 3;
    onUpgradeDone(structureLevel);

  }
  
  public void onUpgradeCancel() {
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    controllingPlot.releaseAgents();
    if(constructParticle != null) {
      constructParticle.Stop();
    }
    controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
    // Reimbursement passes the job info and the plot, then the job is cancelled. structureLevel
    // and the sprites stay as they were.
    controllingPlot.cancelActiveJob(true);
  }
  
  public void prepareForDemo(Plot plotObj) {
    if(controllingPlot == null) {
      controllingPlot = plotObj;
    }
    if(Application.isPlaying) {
      progressBarBg.renderer.material.SetTexture("_MainTex", iconDemolish);
      progressBar.setFrame(0);
    }
    controllingPlot.setJobProgress(0.0F);
    progressBarBg.renderer.enabled = true;
    progressBar.renderer.enabled = true;
  }
  public void onDemoStart() {
    if(constructParticle != null) {
      constructParticle.Play();
    }
  }
  public void onDemoDone() {
    if(constructParticle != null) {
      constructParticle.Stop();
    }
    giveReturnableResourcesToAgents(true);
    // Hands out the refund from demoResourceReturnAmount, which covers construction and the
    // upgrades reached, and then replaces the plot.
    controllingPlot.jobManager.requestJob("plotEmptyDemo", controllingPlot);
  }
  public void onDemoCancel() {
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    controllingPlot.releaseAgents();
    
    if(constructParticle != null) {
      constructParticle.Stop();
    }
    // Only the job info is passed to reimburseCosts here, and the factory stays because no
    // replacement job is requested.
    controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo);
    controllingPlot.cancelActiveJob(true);
  }
  
  
  //SUPPLIES
  public void prepareForSupplies(Plot plotObj) {
    // The plotObj argument is not used, so controllingPlot must already be set by an earlier job.
    progressBarBg.renderer.material.SetTexture("_MainTex", iconSupplies);
    progressBar.setFrame(0);
    
    progressBarBg.renderer.enabled = true;
    progressBar.renderer.enabled = true;
    controllingPlot.setJobProgress(0.0F);
    
    progressBar.setFrame(0);
    
  }
  public void onSuppliesStart() {
    // Starts the supplies animation from its current frame instead of frame 0.
    suppliesAnim.Play(suppliesAnim.getFrame());
    suppliesSfx.Play();
  }
  public void onSuppliesCancel() {
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    suppliesAnim.Stop();
    suppliesSfx.Stop();
    controllingPlot.releaseAgents();
    
    controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
    controllingPlot.cancelActiveJob(true);
    //Important! Make sure to open the job points
    jobTransforms[0].jobPoints[0].isOccupied = false;
    jobTransforms[0].jobPoints[1].isOccupied = false;
    
  }
  
  //Job points manages the supply sections. For now close all out since they won't be variable anymore.
  public void onSuppliesDone() {
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    
    controllingPlot.setJobProgress(0.0F);
    suppliesAnim.Stop();
    suppliesSfx.Stop();
    suppliesDoneEffect.Play();
    //Give the agents the resources before releasing them. Get an array of the agents involved and give the first one your
    //supply load
    OBLEVIOAgent[] agents = controllingPlot.getAgentsAtPlot();
    //FALSE,FALSE to release. Otherwise it snaps back to start
    controllingPlot.releaseAgents(false, false);
    
    agents[0].isCarryingResource = true;
    agents[0].resourceCarrying = ResourceType.supplies;
    // Integer division by 5 truncates: a first cost of 100 gives 20, and 7 gives 1. Needs at least
    // one agent in the array taken before the release.
    agents[0].resourceCarryAmount = controllingPlot.activeJobInfo.costAmounts[0]/5;
    // The same carried amount is reported to the trophy manager.
    Global.trophyManager.updateSuppliesProgress(agents[0].resourceCarryAmount);
    
    jobTransforms[0].jobPoints[0].isOccupied = false;
    jobTransforms[0].jobPoints[1].isOccupied = false;
  }
}
