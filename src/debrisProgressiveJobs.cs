/*
 * Clears debris in resource trips. Each working agent builds up time and takes one resource per
 * timePer1Resource seconds from a fixed pool, and is released once it carries returnAmountPerTrip.
 * Progress is the share of the pool taken. It steps through spriteFrames by hiding one frame and
 * showing the next, and it drives the bar. When the pool is empty, onClearDone frees the plot.
 * OnClearProgress keeps the plot's own job progress at 0 and does its own counting, with an active
 * work boost speeding up the agents.
 */
using UnityEngine;

public class debrisProgressiveJobs : JobPrefab {
    public GameObject[] spriteFrames;
    private float progressPerFrame;

    public ResourceType resourceReturnType;
    public int resourceReturnTotal;
    [HideInInspector]
    public int resourceRemainAmount;
    public int returnAmountPerTrip;
    public float tripClearTime;
    private float timePer1Resource;

    [HideInInspector]
    public bool isDone;

    public GameObject iconBlocked;

    public GameObject progressBarBg;
    public OBLEVIOAnimatedSprite progressBar;
    public OBLEVIOEffect clearDoneEffect;

    private BoostManager boostManager;

    void OnNewSceneLoadedSubCall () {
        progressBar.setFrame(0);
        boostManager = controllingPlot.levelManager.boostManager;

        // A fraction, not a percent. Example: 4 frames give 0.25.
        progressPerFrame = 1f / spriteFrames.Length;
        resourceRemainAmount = resourceReturnTotal;
        // Example: tripClearTime 6 with 3 per trip gives 2 s per resource.
        timePer1Resource = tripClearTime / returnAmountPerTrip;
    }

    private void setBlockedIconVisible(bool state) {
        if (iconBlocked != null) {
            iconBlocked.renderer.enabled = state;
        }
    }

    private void updateProgBar(float progressPercent) {
        progressBar.setFrame(Mathf.RoundToInt(progressPercent));
    }

    public void placeElement(Plot plotObj) {
        baseElementDone = true;
        controllingPlot = plotObj;
        controllingPlot.elementType = elementType; 
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        if (Application.isPlaying) {
            progressBar.setFrame(0);
        }
    }

    public void prepareForClear(Plot plotObj) {
        progressBarBg.renderer.enabled = true;
        progressBar.renderer.enabled = true;
    }

    public void onClearStart() {
    }

    public void onClearDone() {
        isDone = true;
        // Agents are released with both flags false, and the job is cancelled rather than left
        // active.
        controllingPlot.releaseAgents(false, false);
        controllingPlot.cancelActiveJob(true);
        controllingPlot.setActiveState(false);
        uiFunction = "deselectAllPlots";
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;
        clearDoneEffect.Play();
        controllingPlot.unlockNavLayers();
        if (controllingPlot.levelManager.getSelectedPlot() == controllingPlot) {
            controllingPlot.levelManager.setSelectedPlot(controllingPlot);
        }
    }

    public void OnClearProgress() {
        // The plot's own progress is pinned at 0, and progress here comes from the resource pool
        // instead.
        controllingPlot.setJobProgress(0f);
        float useDelta = Time.deltaTime;
        if (boostManager.agentWorkBoostActive) {
            useDelta = Time.deltaTime * boostManager.getWorkBoostMult();
        }
        OBLEVIOAgent[] workingAgents = controllingPlot.getAgentsAtPlot();
        for (int i = 0; i < workingAgents.Length; i++) {
            workingAgents[i].timeCounter += useDelta;
            // An agent takes a resource only while one is left, so the count never goes below zero.
            if (workingAgents[i].timeCounter >= timePer1Resource && resourceRemainAmount > 0) {
                // Subtracting instead of zeroing keeps leftover time. A counter of 2.1 with 2 s
                // per resource leaves 0.1.
                workingAgents[i].timeCounter -= timePer1Resource;
                resourceRemainAmount--;
                workingAgents[i].isCarryingResource = true;
                workingAgents[i].resourceCarrying = resourceReturnType;
                workingAgents[i].resourceCarryAmount++;
                if (workingAgents[i].resourceCarryAmount >= returnAmountPerTrip) {
                    // The plot releases by the agent's place among the delegated agents.
                    controllingPlot.releaseAgent(System.Array.IndexOf(controllingPlot.getDelegatedAgents(), workingAgents[i]));
                }
            }
        }

        // Example: a total of 12 with 9 remaining gives 0.25. With 4 frames that is frame 1, which
        // hides frame 0 and shows frame 1. At 1.0 the last frame is hidden and there is no next
        // frame to show.
        float progressPercent = ((float)(resourceReturnTotal - resourceRemainAmount) / resourceReturnTotal);
        int currentFrame = (int)(progressPercent / progressPerFrame);
        if (currentFrame > 0) {
            spriteFrames[currentFrame - 1].renderer.enabled = false;
            if (currentFrame < spriteFrames.Length) {
                spriteFrames[currentFrame].renderer.enabled = true;
            }
        }
        updateProgBar(progressPercent*100f);
        // Completion is checked after the bar update, so the bar reaches frame 100 before
        // onClearDone hides it.
        if (progressPercent >= 1f) {
            onClearDone();
        }
    }
}
