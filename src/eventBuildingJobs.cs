/*
 * Runs an event building (hot dog stand, tennis court or playground) on a plot through its
 * construction, demolition and hosting jobs. Construction cross-fades baseSprite0 into baseSprite1
 * and an optional building animation, while a progress bar shows each job's icon. Base income and
 * happiness have normal and event values, where the event values are double. Hosting switches to
 * the event values, and cancelling or finishing a host switches back; each switch is followed by
 * the levelManager recalculations. Base eco is a fixed negative value per type, which the eco sign
 * shows without its minus sign. controllingPlot must be set by a prepareFor* call before the later
 * stages run.
 */
using UnityEngine;

public class eventBuildingJobs : JobPrefab {
  
  public GameObject baseSprite0;
  public GameObject baseSprite1;
  public OBLEVIOAnimatedSprite buildingAnim;
  public OBLEVIOAudioTransmitter dropOnPlotSfx;
  public GameObject progressBarBg;
  public OBLEVIOAnimatedSprite progressBar;
  public GameObject sign;
  public OBLEVIOText signTextHappy;
  public OBLEVIOText signTextEco;
  public Texture signTexture0;
  public Texture signTexture1;
  public Texture signTexture2;
  public Texture signTexture3;
  
  public ParticleSystem constructParticle;
  public OBLEVIOEffect constructDoneEffect;
  public OBLEVIOEffect hostEffect;
  
  public OBLEVIOAudioTransmitter hostLoopSfx;
  public OBLEVIOAudioTransmitter hostStartSfx;
  public AudioClip[] hostStartClips;
  public GameObject iconBlocked;
  public Texture iconConstruct;
  public Texture iconDemolish;
  public Texture iconHost;
  
  /// <summary>
  /// Uses the non-event income and happiness, since a loaded building starts outside any event, and
  /// restarts the building animation from frame 0.
  /// </summary>
  void OnNewSceneLoadedSubCall() {
    calculateBaseIncome(false);
    calculateBaseEco();
    calculateBaseHappy(false);

    calculateReturnResourceAmount();
    if(buildingAnim != null) {
      buildingAnim.Play(0);
    }
  }
  void calculateReturnResourceAmount() {
    
    JobsHolder jobsHolder = new JobsHolder();
    // The job name is the element type plus "Construct", for example tennis gives
    // "tennisConstruct", and only the first cost amount is read.
    string jobName = elementType.ToString() + "Construct";
    int constructCost = jobsHolder.getJobInfo(jobName).costAmounts[0];
    
    // Half the construct cost, rounded to the nearest integer with halves going to the even side:
    // 250 gives 125 and 25 gives 12.
    demoResourceReturnAmount = Mathf.RoundToInt(constructCost * 0.5F);
  }
  void setBlockedIconVisible(bool state) {
    if(iconBlocked != null) {
      iconBlocked.renderer.enabled = state;
    }
    // Blocking hides the sign and both texts. Unblocking shows them again only after construction
    // is done.
    if(state) {
      sign.renderer.enabled = false;
      signTextHappy.renderer.enabled = false;
      signTextEco.renderer.enabled = false;
    }
    else if(baseElementDone) {
      sign.renderer.enabled = true;
      signTextHappy.renderer.enabled = true;
      signTextEco.renderer.enabled = true;
    }
  }
  
  void calculateBaseIncome(bool isEvent) {
    setBaseIncome(getEventBaseIncome(isEvent));
  }
  
  /// <summary>
  /// Maps the element type and event flag to a base income. For example, a hot dog stand earns 100,
  /// or 200 during an event, and any type not listed earns 0.
  /// </summary>
  public int getEventBaseIncome(bool useEvent) {
    int returnBaseIncome = 0;
    //Event doubles during event time only
    switch(elementType) {
    case PlotElementType.hotDog:
      if(useEvent) {
        returnBaseIncome = 200;
      }
      else {
        returnBaseIncome = 100;
      }
      break;
    case PlotElementType.tennis:
      if(useEvent) {
        returnBaseIncome = 500;
      }
      else {
        returnBaseIncome = 250;
      }
      break;
    case PlotElementType.playground:
      if(useEvent) {
        returnBaseIncome = 1000;
      }
      else {
        returnBaseIncome = 500;
      }
      break;
    }
    return returnBaseIncome;
  }
  
  void OnSetFinalEco() {
    //Because we support negative values, we want to show "-10" as "10"
    string ecoText = getFinalEco().ToString().Remove(0,1);
    signTextEco.setText(ecoText);
  }
  /// <summary>
  /// Base eco is -10, -20 or -40 depending on the type. For any other type, setBaseEco is not
  /// called and the previous base value stays.
  /// </summary>
  public void calculateBaseEco() {
    switch(elementType) {
    case PlotElementType.hotDog:
      setBaseEco(-10);
      break;
    case PlotElementType.tennis:
      setBaseEco(-20);
      break;
    case PlotElementType.playground:
      setBaseEco(-40);
      break;
    }
    
  }
  
  void OnSetFinalHappy() {
    signTextHappy.setText(getFinalHappy());
  }
  public void calculateBaseHappy(bool isEvent) {
    setBaseHappy(getEventBaseHappy(isEvent));
  }
  
  /// <summary>
  /// Same pattern as income: the playground gives 100 happiness, or 200 during an event, and any
  /// type not listed gives 0.
  /// </summary>
  public int getEventBaseHappy(bool useEvent) {
    int returnBaseHappy = 0;
    switch(elementType) {
    case PlotElementType.hotDog:
      if(useEvent) {
        returnBaseHappy = 50;
      }
      else {
        returnBaseHappy = 25;
      }
      break;
    case PlotElementType.tennis:
      if(useEvent) {
        returnBaseHappy = 100;
      }
      else {
        returnBaseHappy = 50;
      }
      break;
    case PlotElementType.playground:
      if(useEvent) {
        returnBaseHappy = 200;
      }
      else {
        returnBaseHappy = 100;
      }
      break;
    }
    return returnBaseHappy;
  }
  
  void updateProgBar(float progressPercent) {
    // Percent 0 to 100 maps to the bar frame, rounded: 99.5 gives 100.
    progressBar.setFrame(Mathf.RoundToInt(progressPercent));
  }
  
  public void prepareForConstruct(Plot plotObj) {
    controllingPlot = plotObj;
    controllingPlot.elementType = elementType;
    baseElementDone = false;
    
    // Alpha 0 hides the finished sprite and the building animation so that onConstructProgress can
    // fade them in.
    Color spriteColor = new Color(1.0F, 1.0F, 1.0F, 0.0F);
    
    // The building animation is optional, so it is checked for null. Outside play mode only the
    // sign toggles below run.
    if(Application.isPlaying) {
      if(buildingAnim != null) {
        buildingAnim.renderer.material.color = spriteColor;
      }
      baseSprite1.renderer.material.color = spriteColor;
      progressBarBg.renderer.enabled = true;
      progressBar.renderer.enabled = true;
      
      dropOnPlotSfx.Play();
      progressBarBg.renderer.material.SetTexture("_MainTex", iconConstruct);
      progressBar.setFrame(0);
    }
    sign.renderer.enabled = false;
    signTextHappy.renderer.enabled = false;
    signTextEco.renderer.enabled = false;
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
    // Setting baseElementDone lets setBlockedIconVisible show the sign again after a block is
    // lifted.
    baseElementDone = true;
    Color spriteColor = new Color(1.0F, 1.0F, 1.0F, 1.0F);
    baseSprite0.renderer.enabled = false;
    sign.renderer.enabled = true;
    signTextHappy.renderer.enabled = true;
    signTextEco.renderer.enabled = true;
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    //effect done
    if(constructParticle != null && Application.isPlaying) {
      constructParticle.Stop();
    }
    if(constructDoneEffect != null && Application.isPlaying) {
      constructDoneEffect.Play();
    }
    // The base values must be set before the levelManager totals are recalculated. The non-event
    // values are used here, so a new building starts outside any event.
    if(Application.isPlaying) {
      //Reset income to present level
      calculateBaseIncome(false);
      calculateBaseEco();
      calculateBaseHappy(false);
      controllingPlot.levelManager.calculateIncome();
      controllingPlot.levelManager.calculateEco();
      controllingPlot.levelManager.calculateHappy();
      if(buildingAnim != null) {
        buildingAnim.renderer.material.color = spriteColor;
        // Makes the animation fully opaque and restarts it from frame 0 now that construction is
        // finished.
        buildingAnim.Play(0);
      }
      baseSprite1.renderer.material.color = spriteColor;
    }
  }

  public void onConstructCancel() {
    if(constructParticle != null) {
      constructParticle.Stop();
    }
    
    controllingPlot.cancelActiveJob(true);
    
    controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
    controllingPlot.releaseAgents();
    // Returns the plot by requesting "plotEmptyDemo" after the job is cancelled, its cost
    // reimbursed and the agents released.
    controllingPlot.jobManager.requestJob("plotEmptyDemo", controllingPlot);
  }

  public void onConstructProgress(float progressPercent) {
    updateProgBar(progressPercent);
    
    //see through transition
    Color spriteColor = new Color(1.0F, 1.0F, 1.0F, progressPercent / 100.0F);
    baseSprite1.renderer.material.color = spriteColor;
    if(buildingAnim != null) {
      buildingAnim.renderer.material.color = spriteColor;
    }
    spriteColor = new Color (1.0F, 1.0F, 1.0F, (1.0F-spriteColor.a));
    baseSprite0.renderer.material.color = spriteColor;
  }
  
  public void prepareForDemo(Plot plotObj) {
    // A controllingPlot that is already stored is kept, and plotObj fills it only when it is
    // empty.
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
    // The returnable resources go to the agents first, and then the plot is replaced through the
    // "plotEmptyDemo" job.
    controllingPlot.jobManager.requestJob("plotEmptyDemo", controllingPlot);
  }
  public void onDemoCancel() {
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    controllingPlot.releaseAgents();
    
    if(constructParticle != null) {
      constructParticle.Stop();
    }
    // Only the job info is passed to reimburseCosts here, and the building stays because no
    // replacement job is requested.
    controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo);
    controllingPlot.cancelActiveJob(true);
  }
  
  
  /// <summary>
  /// Needs controllingPlot to be set already, since it has no plot parameter. The progress bar
  /// switches to the host icon and starts at frame 0.
  /// </summary>
  public void prepareForHost() {
    progressBarBg.renderer.material.SetTexture("_MainTex", iconHost);
    progressBar.setFrame(0);
    
    progressBarBg.renderer.enabled = true;
    progressBar.renderer.enabled = true;
    controllingPlot.setJobProgress(0.0F);
    
    progressBar.setFrame(0);
  }
  
  public void onHostStart() {
    //hardcode to full progress because hosting takes a long time
    controllingPlot.setJobProgress(1F);
    
    // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to Length-1.
    // At least one clip is required.
    int soundId = Random.Range(0, hostStartClips.Length);
    hostStartSfx.PlayClip(hostStartClips[soundId], false);
    hostEffect.Play();
    hostLoopSfx.Play();
    // Event values double income and happiness while hosting: tennis goes from 250 income and 50
    // happiness to 500 and 100. The level totals are then recalculated.
    calculateBaseIncome(true);
    calculateBaseHappy(true);
    
    controllingPlot.levelManager.calculateIncome();
    controllingPlot.levelManager.calculateHappy();
    
    // When this plot is the selected one, selecting it again runs setSelectedPlot with the new
    // event values.
    if(controllingPlot.levelManager.getSelectedPlot() == controllingPlot) {
      controllingPlot.levelManager.setSelectedPlot(controllingPlot);
    }
    
  }
  public void onHostCancel() {
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    controllingPlot.releaseAgents();
    
    hostEffect.Stop();
    hostLoopSfx.Stop();
    // A cancelled event returns income and happiness to their non-event values.
    calculateBaseIncome(false);
    calculateBaseHappy(false);
    controllingPlot.levelManager.calculateIncome();
    controllingPlot.levelManager.calculateHappy();
    controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
    controllingPlot.cancelActiveJob(true);
  }
  
  public void onHostDone() {
    // The hosted-events counter on the global level manager goes up only here, on completion, and
    // not on cancel.
    Global.levelManager.eventsHostedCount++;
    
    hostEffect.Stop();
    hostLoopSfx.Stop();
    progressBarBg.renderer.enabled = false;
    progressBar.renderer.enabled = false;
    controllingPlot.releaseAgents();
    // As with cancelling, income and happiness drop back to the non-event values, followed by the
    // level totals.
    calculateBaseIncome(false);
    calculateBaseHappy(false);
    controllingPlot.levelManager.calculateIncome();
    controllingPlot.levelManager.calculateHappy();
  }
}
