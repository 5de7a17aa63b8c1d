/*
 * Builds a coconut hut and then runs repeatable drink jobs that each yield a resource drop.
 * Construction cross-fades spritePreBuild into spriteDone while the bar fills. When it is done,
 * the finished sprites appear, both job points of the first job transform are marked occupied and
 * the drink UI moves. A drink job fixes its drop amount at start, and when it ends, checkDropDrink
 * tries to spawn a drop. While an earlier drop is still unclaimed, the job is kept active and
 * retried every 0.5 s, with an arrow reminder. OnResourceDropClicked frees the drop slot and
 * refreshes both drink counters.
 */
using UnityEngine;

public class coconutHutJobs : JobPrefab {
    public GameObject spritePreBuild;
    public GameObject spriteDone;
    public GameObject spriteTop;
    public GameObject spriteFloor;
    public GameObject progressBarBg;
    public OBLEVIOAnimatedSprite progressBar;
    public ParticleSystem constructParticle;
    public OBLEVIOEffect constructDoneEffect;
    public OBLEVIOEffect cancelEffect;
    public GameObject iconBlocked;
    public Texture iconDrink;
    public resourceDrop dropPrefab;
    public Vector3 dropLocalPos;
    private resourceDrop activeDrop;
    /// <summary>
    /// Allows only one drop at a time. dropDrink sets it and OnResourceDropClicked clears it.
    /// </summary>
    private bool dropExists;
    public OBLEVIOMovement drinkUIMove;
    public OBLEVIOText drinkText;
    public OBLEVIOText drinkDropText;
    /// <summary>
    /// Integer count for the next drop, fixed in onDrinkStart.
    /// </summary>
    private int dropAmount;
    public OBLEVIOAudioTransmitter drinksSFXLoop;
    public GameObject arrowReminder;
    /// <summary>
    /// Never reset, so the arrow reminder is switched on at most four times in all.
    /// </summary>
    private int remindedCount;

    /// <summary>
    /// Keeps the 0.5 s retry loop alive. It is cleared once a drop spawns or the drink job is
    /// cancelled.
    /// </summary>
    private bool shouldDropDrink = true;

    private void setBlockedIconVisible(bool state) {
        if (iconBlocked != null) {
            iconBlocked.renderer.enabled = state;
        }
    }

    private void updateProgBar(float progressPercent) {
        progressBar.setFrame(Mathf.RoundToInt(progressPercent));
    }

    /// <summary>
    /// Only links the plot. Visuals wait for prepareForConstruct.
    /// </summary>
    public void placeElement(Plot plotObj) {
        baseElementDone = false;
        controllingPlot = plotObj;
        controllingPlot.elementType = elementType;
    }

    public void prepareForConstruct(Plot plotObj) {
        controllingPlot = plotObj;
        controllingPlot.elementType = elementType;

        baseElementDone = false;
        // spriteDone starts fully transparent so that onConstructProgress can fade it in.
        Color useColor = new Color(1f, 1f, 1f, 0f);
        spriteDone.renderer.material.color = useColor;
        spriteDone.renderer.enabled = true;
        progressBarBg.renderer.enabled = true;
        progressBar.renderer.enabled = true;
        progressBar.setFrame(0);
    }

    public void onConstructStart() {
        if (constructParticle != null) {
            constructParticle.Play();
        }
    }

    public void onConstructDone() {
        controllingPlot.releaseAgents();
        
        // The finished state hides both cross-fade sprites and shows spriteTop and spriteFloor.
        baseElementDone = true;
        spriteDone.renderer.enabled = false;
        spriteTop.renderer.enabled = true;
        spriteFloor.renderer.enabled = true;
        spritePreBuild.renderer.enabled = false;
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        if (constructParticle != null && Application.isPlaying) {
            constructParticle.Stop();
        }
        if (constructDoneEffect != null && Application.isPlaying) {
            constructDoneEffect.Play();
        }

        // Needs at least two job points on the first job transform.
        jobTransforms[0].jobPoints[0].isOccupied = true;
        jobTransforms[0].jobPoints[1].isOccupied = true;
        
        drinkUIMove.Play();
    }

    public void onConstructCancel() {
        if (constructParticle != null) {
            constructParticle.Stop();
        }

        cancelEffect.Play();
        controllingPlot.cancelActiveJob(true);
        controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
        controllingPlot.releaseAgents();

        spriteDone.renderer.enabled = false;
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;

        Color useColor = new Color(1f, 1f, 1f, 1f);
        spritePreBuild.renderer.material.color = useColor;
    }

    public void onConstructProgress(float progressPercent) {
        updateProgBar(progressPercent);
        // Example: progress 75 gives spriteDone alpha 0.75 and spritePreBuild alpha 0.25.
        Color useColor = new Color(1f, 1f, 1f, progressPercent / 100f);
        spriteDone.renderer.material.color = useColor;
        useColor = new Color(1f, 1f, 1f, 1f - useColor.a);
        spritePreBuild.renderer.material.color = useColor;
    }

    public bool dropDrink(int dropAmount) {
        // Returns false while an earlier drop is unclaimed, and checkDropDrink treats that as the
        // cue to retry.
        if (dropExists) {
            return false;
        }
        dropExists = true;
        // dropLocalPos is in the hut's local space, so the drop follows the hut's position and
        // rotation.
        Vector3 dropPos = transform.TransformPoint(dropLocalPos);
        activeDrop = Instantiate(dropPrefab, dropPos, Quaternion.identity) as resourceDrop;
        activeDrop.setClickCallOnObj(gameObject);
        activeDrop.setDropAmount(dropAmount);
        activeDrop.Play(true);
        return true;
    }

    void OnResourceDropClicked() {
        dropExists = false;
        arrowReminder.renderer.enabled = false;
        // Both labels show the level's coconut drink total after the click.
        int currentDrink = Global.levelManager.getResourceAmount(ResourceType.coconutDrink);
        drinkText.setText(currentDrink);
        drinkDropText.setText(currentDrink);
    }

    public void prepareForDrink(Plot plotObj) {
        // Works on the plot stored by placeElement or prepareForConstruct, and resets its job
        // progress so the bar starts at 0.
        controllingPlot.setJobProgress(0);
        progressBarBg.renderer.material.SetTexture("_MainTex", iconDrink);
        progressBarBg.renderer.enabled = true;
        progressBar.renderer.enabled = true;
        progressBar.setFrame(0);
    }

    public void onDrinkStart() {
        shouldDropDrink = true;
        // Integer division by 50: a cost of 150 gives 3, 120 gives 2 and 49 gives 0.
        dropAmount = controllingPlot.activeJobInfo.costAmounts[0] / 50;
        drinksSFXLoop.Play();
    }
    public void onDrinkDone() {
        drinksSFXLoop.Stop();

        checkDropDrink();
    }

    private void checkDropDrink() {
        // On success, the agents leave, the job ends and the plot is re-selected if it is the
        // selected one. shouldDropDrink is then cleared so no retry follows.
        if (dropDrink(dropAmount)) {
            controllingPlot.releaseAgents();
            progressBarBg.renderer.enabled = false;
            progressBar.renderer.enabled = false;
            controllingPlot.setIsJobActive(false);
            if (Global.levelManager.uiManager.uiSelectManager.getSelectedPlot() == controllingPlot) {
                Global.levelManager.uiManager.uiSelectManager.setSelectedPlot(controllingPlot);
            }
            arrowReminder.renderer.enabled = false;
            shouldDropDrink = false;
        }
        else {
            // On failure, the arrow is shown if it is hidden and fewer than four reminders have
            // been used. The job stays active and onDrinkDone reruns in 0.5 s.
            if (!arrowReminder.renderer.enabled && remindedCount < 4) {
                remindedCount++;
                arrowReminder.renderer.enabled = true;
            }
            if (shouldDropDrink) {
                controllingPlot.setIsJobActive(true);
                Invoke("onDrinkDone", 0.5f);
            }
        }
    }

    public void onDrinkCancel() {
        // Cleared first and the pending 0.5 s retry cancelled, so no drink drops after the refund.
        shouldDropDrink = false;
        CancelInvoke("onDrinkDone");
        drinksSFXLoop.Stop();
        controllingPlot.cancelActiveJob(true);
        controllingPlot.jobManager.reimburseCosts(controllingPlot.activeJobInfo, controllingPlot);
        controllingPlot.releaseAgents();
        progressBarBg.renderer.enabled = false;
        progressBar.renderer.enabled = false;
    }
}
