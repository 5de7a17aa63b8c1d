/*
 * Clears a debris pile on a plot. The pile sprite steps through its frames as the plot's job
 * progress rises, and a bar mirrors the percentage. On completion, resources go to the agents, the
 * pile disappears, a sound plays and the plot unlocks its nav layers. prepareForClear must run
 * before OnClearProgress, because it sets the frame count and the progress per frame.
 */
using UnityEngine;

public class debrisJobs : JobPrefab {
    public OBLEVIOAnimatedSprite baseSprite0;
    private int spriteFrameCount;
    private float progressPerFrame;
    public GameObject progressBarBg;
    public OBLEVIOAnimatedSprite progressBar;
    public OBLEVIOAudioTransmitter doneSFX;

    public GameObject iconBlocked;

    public bool isCleared;

    private void setBlockedIconVisible(bool state) {
        if (iconBlocked != null) {
            iconBlocked.renderer.enabled = state;
        }
    }

    private void updateProgBar(float progressPercent) {
        progressBar.setFrame(Mathf.RoundToInt(progressPercent));
    }

    public void placeElement(Plot plotObj) {
        // Debris counts as a finished base element from the moment it is placed.
        baseElementDone = true;
        controllingPlot = plotObj;
        controllingPlot.elementType = elementType;
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        for (int i = 0;i < jobTransforms.Length;i++) {
            jobTransforms[i].sidePathCalcTransform.renderer.enabled = true;
        }
    }

    public void prepareForClear(Plot plotObj) {
        // Example: 5 frames give 20 percent per frame.
        spriteFrameCount = baseSprite0.getFrameCount();
        progressPerFrame = 100f / spriteFrameCount;

        progressBarBg.renderer.enabled = true;
        progressBar.renderer.enabled = true;
        // The bar starts at the plot's current progress rather than 0.
        progressBar.setFrame(Mathf.RoundToInt(controllingPlot.getJobProgress()));
    }

    public void onClearStart() {
    }
    public void onClearDone() {
        // Resources are handed out before the plot is deactivated and the pile is hidden.
        giveReturnableResourcesToAgents(true);
        isCleared = true;
        controllingPlot.setActiveState(false);
        baseSprite0.renderer.enabled = false;
        doneSFX.Play();
        controllingPlot.unlockNavLayers();
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;
        uiFunction = "deselectAllPlots";

        controllingPlot.levelManager.calculateIncome();
        controllingPlot.levelManager.calculateEco();
        controllingPlot.levelManager.calculateHappy();
    }

    public void onClearCancel() {
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        controllingPlot.releaseAgents();
        controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo);
        controllingPlot.cancelActiveJob(false);
    }

    public void OnClearProgress() {
        float progressPercent = controllingPlot.getJobProgress();
        // Example: with 5 frames, progress 47 gives 2.35, which rounds to frame 2. Progress 100
        // gives 5, which fails the bounds check, so the last frame stays.
        int currentFrame = Mathf.RoundToInt(progressPercent / progressPerFrame);
        if (currentFrame < spriteFrameCount) {
            baseSprite0.setFrame(currentFrame);
        }
        updateProgBar(progressPercent);
    }
}
