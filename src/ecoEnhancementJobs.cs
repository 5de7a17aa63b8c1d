/*
 * Runs an eco-enhancement element on a plot through its construction and demolition jobs. Each
 * stage has its own methods: prepareFor* shows the progress bar, on*Start starts effects,
 * on*Progress updates the bar and cross-fades the sprites, on*Done finishes the stage and
 * on*Cancel undoes it. The prepareFor* methods store controllingPlot, and later stages use it to
 * reach the plot's agents, jobManager and levelManager, so they must run first. Base eco comes
 * from a fixed table keyed by elementType, and half of the construct cost is kept as the
 * demolition refund.
 */
using UnityEngine;

public class ecoEnhancementJobs : JobPrefab {
  public GameObject baseSprite0;
  public GameObject baseSprite1;
  public OBLEVIOAudioTransmitter dropOnPlotSfx;
  public GameObject progressBarBg;
  public OBLEVIOAnimatedSprite progressBar;
  public GameObject sign;
  public OBLEVIOText signText;
  
  public OBLEVIOEffect constructEffect;
  public OBLEVIOEffect constructDoneEffect;
  
  public ParticleSystem demoParticle;
  public GameObject iconBlocked;
  public Texture iconConstruct;
  public Texture iconDemolish;
  
  /// <summary>
  /// Rebuilds base eco and the demolition refund from elementType alone, so the scene load needs no
  /// stored values for them.
  /// </summary>
  void OnNewSceneLoadedSubCall() {
    calculateBaseEco();
    calculateReturnResourceAmount();
  }
  void calculateReturnResourceAmount() {
    
    JobsHolder jobsHolder = new JobsHolder();
    // The job name is the element type plus "Construct", for example shrub gives "shrubConstruct",
    // and only the first cost amount is read.
    string jobName = elementType.ToString() + "Construct";
    int constructCost = jobsHolder.getJobInfo(jobName).costAmounts[0];
    
    // The refund is half that cost, rounded by Mathf.RoundToInt. A cost of 30 gives 15, and a cost
    // of 25 gives 12.5, which rounds to 12 because halves go to the even integer.
    demoResourceReturnAmount = Mathf.RoundToInt(constructCost * 0.5F);
  }
  void setBlockedIconVisible(bool state) {
    if(iconBlocked != null) {
      iconBlocked.renderer.enabled = state;
    }
    // Blocking always hides the sign. Unblocking shows it again only once baseElementDone is set,
    // so a build still in progress never shows the sign.
    if(state) {
      sign.renderer.enabled = false;
      signText.renderer.enabled = false;
    }
    else if(baseElementDone) {
      sign.renderer.enabled = true;
      signText.renderer.enabled = true;
    }
  }
  
  void OnSetFinalEco() {
    // The sign shows the final eco, which can differ from the base value set in calculateBaseEco.
    signText.setText(getFinalEco().ToString());
  }
  public void calculateBaseEco() {
    // Starts from getEcoEnhanceBaseEco. The switch then sets the same values for the four listed
    // types, and any other type keeps that method's 0.
    setBaseEco(getEcoEnhanceBaseEco());
    switch(elementType) {
      case PlotElementType.flower:
        setBaseEco(10);
        break;
      case PlotElementType.shrub:
        setBaseEco(25);
        break;
      case PlotElementType.pond: 
        setBaseEco(50);
        break;
      case PlotElementType.fruitTree:
        setBaseEco(75);
        break;
    }
    
  }
  public int getEcoEnhanceBaseEco() {
    switch(elementType) {
    case PlotElementType.flower:
      return 10;
    case PlotElementType.shrub:
      return 25;
    case PlotElementType.pond:
      return 50;
    case PlotElementType.fruitTree:
      return 75;
    default:
      return 0;
    }
  }
  void updateProgBar(float progressPercent) {
    // Progress is a percentage that maps straight to a frame: 42.6 gives frame 43 and 100 gives
    // frame 100.
    progressBar.setFrame(Mathf.RoundToInt(progressPercent));
  }
  
  public void prepareForConstruct(Plot plotObj) {
    controllingPlot = plotObj;
    controllingPlot.elementType = elementType;
    baseElementDone = false;
    
    // Alpha 0 makes the finished sprite baseSprite1 invisible at first, and onConstructProgress
    // then fades it in.
    Color spriteColor = new Color(1.0F, 1.0F, 1.0F, 0.0F);
    
    // Outside play mode only the sign toggles below run.
    if(Application.isPlaying) {
      baseSprite1.renderer.material.color = spriteColor;
      progressBarBg.renderer.enabled = true;
      progressBar.renderer.enabled = true;
      
      dropOnPlotSfx.Play();
      progressBarBg.renderer.material.SetTexture("_MainTex", iconConstruct);
      progressBar.setFrame(0);
    }
    sign.renderer.enabled = false;
    signText.renderer.enabled = false;
  }
  
  public void onConstructStart() {
    if(constructEffect != null) {
      constructEffect.Play();
    }
  }
  
  public void onConstructDone() {
    if(Application.isPlaying) {
      addDemoResourcesForReturn(0.5F);
    }
    // The agents are released and baseElementDone is set before the sprites change, so
    // setBlockedIconVisible can show the sign from now on.
    controllingPlot.releaseAgents();
    baseElementDone = true;
    
    Color spriteColor = new Color(1.0F, 1.0F, 1.0F, 1.0F);
    baseSprite0.renderer.enabled = false;
    sign.renderer.enabled = true;
    signText.renderer.enabled = true;
    
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    
    //effect done
    if(constructEffect != null && Application.isPlaying) {
      constructEffect.Stop();
    }
    if(constructDoneEffect != null && Application.isPlaying) {
      constructDoneEffect.Play();
    }
    if(Application.isPlaying) {
      // Base eco must be set before levelManager.calculateEco runs, so the level total includes
      // this element.
      calculateBaseEco();
      controllingPlot.levelManager.calculateEco();
      
      baseSprite1.renderer.material.color = spriteColor;
    }
  }

  public void onConstructCancel() {
    if(constructEffect != null) {
      constructEffect.Stop();
    }

    // Cancelling the job, reimbursing its cost, releasing the agents and then requesting
    // "plotMiniEmptyDemo" returns the plot from this element.
    controllingPlot.cancelActiveJob(true);
    
    controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
    controllingPlot.releaseAgents();
    controllingPlot.jobManager.requestJob("plotMiniEmptyDemo", controllingPlot);
  }

  public void onConstructProgress(float progressPercent) {
    updateProgBar(progressPercent);
  
    //Alpha transition
    Color spriteColor = new Color(1.0F, 1.0F, 1.0F, progressPercent / 100.0F);
    // At 25 percent, baseSprite1 gets alpha 0.25 and baseSprite0 gets 0.75, so the two sprites
    // cross-fade as the build progresses.
    baseSprite1.renderer.material.color = spriteColor;
    spriteColor = new Color (1.0F, 1.0F, 1.0F, (1.0F-spriteColor.a));
    baseSprite0.renderer.material.color = spriteColor;
  }
  
  public void prepareForDemo(Plot plotObj) {
    // An existing controllingPlot is kept, and plotObj is used only when none is set yet.
    if(controllingPlot == null) {
      controllingPlot = plotObj;
    }
    if(Application.isPlaying) {
      progressBarBg.renderer.material.SetTexture("_MainTex", iconDemolish);
      progressBar.setFrame(0);
    }
    // The plot's job progress restarts at 0 for the demolition.
    controllingPlot.setJobProgress(0.0F);
    progressBarBg.renderer.enabled = true;
    progressBar.renderer.enabled = true;
  }
  public void onDemoStart() {
    if(demoParticle != null) {
      demoParticle.Play();
    }
  }
  public void onDemoDone() {
    if(demoParticle != null) {
      demoParticle.Stop();
    }
    // The refund stored as demoResourceReturnAmount goes to the agents before the plot requests
    // its replacement job.
    giveReturnableResourcesToAgents(true);
    controllingPlot.jobManager.requestJob("plotMiniEmptyDemo", controllingPlot);
  }
  public void onDemoCancel() {
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    controllingPlot.releaseAgents();
    
    if(demoParticle != null) {
      demoParticle.Stop();
    }
    // This reimburse call passes only the job info. Unlike a construct cancel, no replacement job
    // is requested, so the element stays on the plot.
    controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo);
    controllingPlot.cancelActiveJob(true);
  }
}
