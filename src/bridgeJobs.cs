/*
 * Runs the construction of a bridge on a plot. baseSprite0 is the look before building and
 * baseSprite1 the look after, and progress cross-fades the two while a bar counts up.
 * prepareForConstruct shows baseSprite1 fully transparent, and onConstructProgress raises its
 * alpha as it lowers baseSprite0's. onConstructDone hides baseSprite0, makes baseSprite1 opaque,
 * frees the plot and recalculates level totals. Cancelling refunds the costs and restores the
 * before look.
 */
using UnityEngine;

public class bridgeJobs : JobPrefab {
    public GameObject baseSprite0;
    public GameObject baseSprite1;
    public GameObject progressBarBg;
    public OBLEVIOAnimatedSprite progressBar;
    public ParticleSystem constructParticle;
    public OBLEVIOEffect constructDoneEffect;
    public OBLEVIOEffect cancelConstructEffect;
    public GameObject iconBlocked;

    private void setBlockedIconVisible(bool state) {
        if (iconBlocked != null) {
            iconBlocked.renderer.enabled = state;
        }
    }

    private void updateProgBar(float progressPercent) {
        progressBar.setFrame(Mathf.RoundToInt(progressPercent));
    }

    public void placeElement(Plot plotObj) {
        // baseElementDone stays false until onConstructDone, and each job transform's side-path
        // renderer is turned on.
        baseElementDone = false;        
        controllingPlot = plotObj;
        controllingPlot.elementType = elementType; 
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        for (int i = 0; i < jobTransforms.Length; i++) {
            jobTransforms[i].sidePathCalcTransform.renderer.enabled = true;
        }
    }

    public void prepareForConstruct(Plot plotObj) {
        controllingPlot = plotObj;
        controllingPlot.elementType = elementType;

        Color useColor = new Color(1f, 1f, 1f, 0f);
        // Outside play mode, only the plot link and the element type are set.
        if (Application.isPlaying) {
            baseSprite1.renderer.material.color = useColor;
            baseSprite1.renderer.enabled = true;
            progressBarBg.renderer.enabled = true;
            progressBar.renderer.enabled = true;
            progressBar.setFrame(0);
        }
    }

    public void onConstructStart() {
        if (constructParticle != null) {
            constructParticle.Play();
        }
    }
    
    public void onConstructDone() {
        // The plot unlocks its nav layers, releases its agents and goes inactive before the
        // visuals change.
        controllingPlot.unlockNavLayers();
        controllingPlot.releaseAgents();
        controllingPlot.setActiveState(false);

        baseElementDone = true;
        uiFunction = "deselectAllPlots";

        baseElementDone = true;
        baseSprite0.renderer.enabled = false;
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;
        
        // The particle stop and the done effect run only in play mode, and only when assigned.
        if (constructParticle != null && Application.isPlaying) {
            constructParticle.Stop();
        }
        if (constructDoneEffect != null && Application.isPlaying) {
            constructDoneEffect.Play();
        }

        if (Application.isPlaying) {
            Color useColor = new Color(1f, 1f, 1f, 1f);
            baseSprite1.renderer.material.color = useColor;
        }

        // Recalculated after baseElementDone is set, so the totals see the bridge as built.
        controllingPlot.levelManager.calculateIncome();
        controllingPlot.levelManager.calculateEco();
        controllingPlot.levelManager.calculateHappy();
    }

    public void onConstructCancel() {
        // The particles are stopped and the cancel effect is played. The job is then cancelled
        // before the refund, which also receives the plot.
        if (constructParticle != null) {
            constructParticle.Stop();
        }

        cancelConstructEffect.Play();
        controllingPlot.cancelActiveJob(true);
        controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
        controllingPlot.releaseAgents();

        // baseSprite0 goes back to fully opaque, undoing any fade from onConstructProgress.
        Color useColor = new Color(1f, 1f, 1f, 1f);
        baseSprite0.renderer.material.color = useColor;

        baseSprite1.renderer.enabled = false;
        progressBarBg.renderer.enabled = false;     
        progressBar.renderer.enabled = false;       
    }

    public void onConstructProgress(float progressPercent) {
        updateProgBar(progressPercent);
        // Example: progress 40 gives baseSprite1 alpha 0.4, baseSprite0 alpha 0.6 and bar frame
        // 40. The two alphas always sum to 1.
        Color useColor = new Color(1f, 1f, 1f, progressPercent/100f);
        baseSprite1.renderer.material.color = useColor;
        useColor = new Color(1f, 1f, 1f, 1f-useColor.a);
        baseSprite0.renderer.material.color = useColor;
    }
}
