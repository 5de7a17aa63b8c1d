/*
 * Drives an animal on a plot: it cycles random idle clips, and for a scare or shoot job it shows a
 * progress bar and then settles the result on the plot and the level counters. Idle looping runs
 * through OnAnimationEnded and Update. When OnAnimationEnded runs in idle mode, a timer starts,
 * and once the randomly drawn wait has passed, setIdleAnim picks a new clip. animActive holds the
 * one shown clip, and every setter hides it before swapping. A scare plays a start clip for the
 * agent's side and then that side's cycle clip. A finished scare or shoot moves base eco by plus
 * or minus 5, frees the plot and recalculates income, eco and happiness.
 */
using UnityEngine;

public class animalJobs : JobPrefab {
    private LevelManager levelManager;
    /// <summary>
    /// Bounds in seconds for the random idle wait, passed to Random.Range as minimum x and maximum
    /// y.
    /// </summary>
    public Vector2 idleIncrementRange;

    /// <summary>
    /// Current idle wait. It is redrawn from idleIncrementRange on scene load and each time it
    /// elapses.
    /// </summary>
    private float timeBetweenIdle =3f;
    private bool isIdle = true;
    /// <summary>
    /// Set only by OnAnimationEnded in idle mode, so the wait counts from the end of a clip, not
    /// from its start.
    /// </summary>
    private bool countToNextIdle;
    private float timeCounter;
    private bool isPaused;
    [HideInInspector]
    public bool isRemoved;
    /// <summary>
    /// Makes the removal effects in onShootProgress fire once, at the first report of 50 percent or
    /// more.
    /// </summary>
    private bool isRemoving;

    /// <summary>
    /// The single clip currently shown. It is swapped by setIdleAnim, setScareAnim and
    /// setScareCycle.
    /// </summary>
    private OBLEVIOAnimatedSprite animActive;

    /// <summary>
    /// Chooses the idle set: left or down uses animIdleL, and right or up uses animIdleR.
    /// </summary>
    public AgentMoveDirection direction;

    public OBLEVIOAnimatedSprite[] animIdleL;
    public OBLEVIOAnimatedSprite[] animIdleR;
    
    public OBLEVIOAnimatedSprite animScareDCycle;
    public OBLEVIOAnimatedSprite animScareLCycle;
    public OBLEVIOAnimatedSprite animScareRCycle;
    public OBLEVIOAnimatedSprite animScareUCycle;
    public OBLEVIOAnimatedSprite animScareDStart;
    public OBLEVIOAnimatedSprite animScareLStart;
    public OBLEVIOAnimatedSprite animScareRStart;
    public OBLEVIOAnimatedSprite animScareUStart;

    public RisingTextEffect ecoRisingText;

    /// <summary>
    /// Fetched from the active idle or scare-cycle clip, so playing it fades that clip.
    /// </summary>
    private OBLEVIOFadeEffect jobDoneFadeEffect;

    public OBLEVIOEffect shootDoneEffect;

    public GameObject progressBarBg;
    public OBLEVIOAnimatedSprite progressBar;

    public GameObject iconBlocked;
    public Texture iconScare;
    public Texture iconShoot;

	// Use this for initialization
	void OnNewSceneLoadedSubCall () {
        // Every idle clip is hidden first so that only the one picked by setIdleAnim shows. Then
        // the first idle wait is drawn and base eco is set to 0.
        levelManager = Global.levelManager;

        foreach (OBLEVIOAnimatedSprite anim in animIdleL) {
            anim.renderer.enabled = false;
        }
        foreach (OBLEVIOAnimatedSprite anim in animIdleR) {
            anim.renderer.enabled = false;
        }

        timeBetweenIdle = Random.Range(idleIncrementRange.x, idleIncrementRange.y);
        setIdleAnim();
        setBaseEco(0);
	}

    private void setBlockedIconVisible(bool state) {
        if (iconBlocked != null) {
            iconBlocked.renderer.enabled = state;
        }
    }
	
	// Update is called once per frame
	void Update () {
        // While paused, timeCounter stands still, so the idle wait resumes where it stopped.
        if (!isPaused) {
            if (countToNextIdle) {
                timeCounter += Time.deltaTime;
                // Example: a 3 s wait at 60 fps adds about 0.0167 per frame and fires after about
                // 180 frames. setIdleAnim then clears countToNextIdle, so counting stops until the
                // new clip ends.
                if (timeCounter >= timeBetweenIdle) {
                    timeBetweenIdle = Random.Range(idleIncrementRange.x, idleIncrementRange.y);
                    setIdleAnim();
                }
            }
        }
	}

    void OnScenePause(bool state) {
        isPaused = state;
    }

    private void updateProgBar(float progressPercent) {
        // Percentages map straight to frame numbers, so progress 49.6 shows frame 50.
        progressBar.setFrame(Mathf.RoundToInt(progressPercent));
    }

    /// <summary>
    /// Animals start as finished base elements. The bar is hidden and each job point's transform
    /// renderer is turned on.
    /// </summary>
    public void placeElement(Plot plotObj) {
        baseElementDone = true;
        controllingPlot = plotObj;
        controllingPlot.elementType = elementType; 
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        for (int i = 0; i < jobTransforms.Length; i++) {
            for (int j = 0; j < jobTransforms[i].jobPoints.Length; j++) {
                jobTransforms[i].jobPoints[j].jobTransform.renderer.enabled = true;
            }
        }
    }

    public void prepareForScare(Plot plotObj) {
        // Leaving idle mode stops the idle timer, so no idle clip can replace the scare clips.
        isIdle = false;
        countToNextIdle = false;

        progressBarBg.renderer.material.SetTexture("_MainTex", iconScare); 
        progressBarBg.renderer.enabled = true;
        progressBar.renderer.enabled = true;
        progressBar.setFrame(0);
    }

    /// <summary>
    /// Shows the scare start clip for the first agent's side. Its end leads to the cycle clip
    /// through OnAnimationEnded.
    /// </summary>
    public void onScareStart() {
        setScareAnim();
    }

    public void onScareDone() {
        isRemoved = true;
        levelManager.animalsScaredCount++;
        setBaseEco(5);

        ecoRisingText.setTextColorGood();
        ecoRisingText.setText("+5");
        ecoRisingText.Play();

        jobDoneFadeEffect.Play();

        animActive.setWrapMode(OBLEVIOAnimWrapMode.once);

        // The plot releases its agents, goes inactive and unlocks its nav layers before the bar is
        // hidden.
        controllingPlot.releaseAgents();
        controllingPlot.setActiveState(false);
        controllingPlot.unlockNavLayers();

        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        uiFunction = "deselectAllPlots";
        
        // Runs after setBaseEco, so the new base value is in place when the totals are
        // recalculated.
        controllingPlot.levelManager.calculateIncome();
        controllingPlot.levelManager.calculateEco();
        controllingPlot.levelManager.calculateHappy();
    }

    public void onScareCancel() {
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        controllingPlot.releaseAgents();
        // reimburseCosts reads activeJobInfo before cancelActiveJob runs.
        controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo);
        controllingPlot.cancelActiveJob(true);
        // Returning to idle restarts the idle clip cycle that prepareForScare stopped.
        setIdleAnim();
    }

    /// <summary>
    /// prepareForShoot leaves idle mode on, so idle clips keep cycling until onShootProgress
    /// reaches 50.
    /// </summary>
    public void prepareForShoot(Plot plotObj) {
        progressBarBg.renderer.material.SetTexture("_MainTex", iconShoot);
        progressBarBg.renderer.enabled = true;
        progressBar.renderer.enabled = true;
        progressBar.setFrame(0);
    }

    public void onShootStart() {
    }
    /// <summary>
    /// Mirrors onScareDone with eco -5 and the bad text colour. It has no fade or wrap change of
    /// its own, because onShootProgress already played the fade.
    /// </summary>
    public void onShootDone() {
        isRemoved = true;
        levelManager.animalsShotCount++;
        setBaseEco(-5);

        ecoRisingText.setTextColorBad();
        ecoRisingText.setText("-5");
        ecoRisingText.Play();

        controllingPlot.releaseAgents();
        controllingPlot.setActiveState(false);
        controllingPlot.unlockNavLayers();

        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        uiFunction = "deselectAllPlots";

        controllingPlot.levelManager.calculateIncome();
        controllingPlot.levelManager.calculateEco();
        controllingPlot.levelManager.calculateHappy();

    }
    public void onShootCancel() {
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        controllingPlot.releaseAgents();
        controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo);
        controllingPlot.cancelActiveJob(true);
    }

    public void onShootProgress(float progressPercent) {
        updateProgBar(progressPercent);

        // At the first report of 50 or more, the shoot effect and fade play and the idle cycle
        // stops. Later reports only move the bar.
        if (progressPercent >= 50 && !isRemoving) {
            isRemoving = true;
            if (controllingPlot.levelManager.getSelectedPlot() == controllingPlot) {
                // Passes a one-element array whose only entry is 0.
                controllingPlot.levelManager.disableUISelectBtns(new int[1]);
            }
            shootDoneEffect.Play();
            jobDoneFadeEffect.Play();
            isIdle = false;
            countToNextIdle = false;
        }
    }

    /// <summary>
    /// The method checks animActive, not callingAnimSprite. In idle mode it starts the wait for the
    /// next idle clip. Otherwise, a finished scare start clip hands over to that side's cycle clip,
    /// and an ending cycle clip does nothing.
    /// </summary>
    void OnAnimationEnded(OBLEVIOAnimatedSprite callingAnimSprite) {
        if (isIdle) {
            countToNextIdle = true;
            timeCounter = 0;
        }
        else {
            if (animActive == animScareDStart) {
                setScareCycle(AgentJobSide.bottom);
            }
            else if (animActive == animScareLStart) {
                setScareCycle(AgentJobSide.left);
            }
            else if (animActive == animScareRStart) {
                setScareCycle(AgentJobSide.right);
            }
            else if (animActive == animScareUStart) {
                setScareCycle(AgentJobSide.top);
            }
        }
    }

    public void setIdleAnim() {
        isIdle = true;
        countToNextIdle = false;

        OBLEVIOAnimatedSprite showAnim = null;
        if (direction == AgentMoveDirection.left || direction == AgentMoveDirection.down) {
            // Random.Range with ints excludes its maximum, so three clips give index 0, 1 or 2.
            int pickIndx = Random.Range(0, animIdleL.Length);
            showAnim = animIdleL[pickIndx];
        }
        if (direction == AgentMoveDirection.right || direction == AgentMoveDirection.up) {
            int pickIndx = Random.Range(0, animIdleR.Length);
            showAnim = animIdleR[pickIndx];
        }

        // The old clip is stopped and hidden first, so only one clip is ever visible.
        if (animActive != null) {
            animActive.Stop();
            animActive.renderer.enabled = false;
        }

        // The fade effect is fetched from the shown clip, so each idle clip needs an
        // OBLEVIOFadeEffect component.
        jobDoneFadeEffect = (OBLEVIOFadeEffect)showAnim.GetComponent(typeof(OBLEVIOFadeEffect));
        animActive = showAnim;
        showAnim.Play(0);
    }

    public void setScareAnim() {
        // The side comes from the first agent at the plot, so at least one agent must be there.
        OBLEVIOAgent[] agents = controllingPlot.getAgentsAtPlot();
        AgentJobSide activeSide = AgentJobSide.bottom;
        activeSide = agents[0].destinationPoint.jobSide;

        OBLEVIOAnimatedSprite showAnim = null;

        switch (activeSide) {
            case AgentJobSide.bottom:
                showAnim = animScareDStart;
                break;
            case AgentJobSide.left:
                showAnim = animScareLStart;
                break;
            case AgentJobSide.right:
                showAnim = animScareRStart;
                break;
            case AgentJobSide.top:
                showAnim = animScareUStart;
                break;
            default:
                break;
        }

        if (animActive != null) {
            animActive.Stop();
            animActive.renderer.enabled = false;
        }

        // jobDoneFadeEffect is not refreshed here; setScareCycle sets it once the start clip ends.
        animActive = showAnim;
        showAnim.Play(0);
    }

    public void setScareCycle(AgentJobSide useSide) {
        OBLEVIOAnimatedSprite showAnim = null;
        
        switch (useSide) {
            case AgentJobSide.bottom:
                showAnim = animScareDCycle;
                break;
            case AgentJobSide.left:
                showAnim = animScareLCycle;
                break;
            case AgentJobSide.right:
                showAnim = animScareRCycle;
                break;
            case AgentJobSide.top:
                showAnim = animScareUCycle;
                break;
            default:
                break;
        }

        // The start clip is only hidden, not stopped, before the looping cycle clip takes over.
        animActive.renderer.enabled = false;

        // Refetched so that onScareDone fades the cycle clip rather than the last idle clip.
        jobDoneFadeEffect = (OBLEVIOFadeEffect)showAnim.GetComponent(typeof(OBLEVIOFadeEffect));
        animActive = showAnim;
        showAnim.Play(0);
    }
}
