/*
 * A collectible boost pickup. setupBoost picks its type and icon, and Play sounds the drop and
 * runs its animation. Any down hit, hover-over or drag collects it. Collecting it turns on the
 * matching timed boost in BoostManager, tells the owning shaman, and adds one to the potions
 * trophy progress. The object hides its sprite right away but is destroyed only after the
 * collected effect has finished playing.
 */
using UnityEngine;

public class Boost : MonoBehaviour {
    BoostManager boostManager;

    [SerializeField]
    OBLEVIOAudioTransmitter audioSfx;

    [SerializeField]
    AudioClip boostDropClip;

    [SerializeField]
    GameObject boostSprite;

    [SerializeField]
    OBLEVIOEffect collectedEffect;

    [SerializeField]
    Animation unityAnim;

    [SerializeField]
    OBLEVIOInputReceiver inputCtrl = null;

    shamanJobs controllingShaman;

    /// <summary>
    /// Set once the boost is collected. Update then waits for the collected effect to stop before
    /// it destroys the object.
    /// </summary>
    bool waitingToDestroy;

    BoostType boostType;

    [SerializeField]
    Texture moveSpeedIcon;

    [SerializeField]
    Texture workSpeedIcon;

    [SerializeField]
    Texture speedIcon;

    // Use this for initialization
    void Start () {

        boostManager = Global.levelManager.boostManager;
    }

    public void setupBoost(shamanJobs useShaman, BoostType useBoostType)
    {
        controllingShaman = useShaman;

        boostType = useBoostType;

        // Any other BoostType leaves the sprite's texture unchanged.
        switch(boostType) {
        case BoostType.agentMoveSpeed:
            boostSprite.GetComponent<Renderer>().material.SetTexture("_MainTex", moveSpeedIcon);
            break;

        case BoostType.agentWorkSpeed:
            boostSprite.GetComponent<Renderer>().material.SetTexture("_MainTex", workSpeedIcon);
            break;

        case BoostType.agentSpeed:
            boostSprite.GetComponent<Renderer>().material.SetTexture("_MainTex", speedIcon);
            break;

        }
    }

    void Update() {
        if(waitingToDestroy && !collectedEffect.getIsPlaying())
        {
            // Destroying waits for the effect, so the effect is not cut short when its object goes
            // away.
            Destroy(gameObject);
        }
    }

    public void Play()
    {
        // The drop sound is optional, but the animation always plays.
        if(boostDropClip != null)
        {
            audioSfx.PlayClip(boostDropClip, false);
        }

        unityAnim.Play();
    }

    void OnInputDownReceived(bool didHit)
    {
        if(didHit)
        {
            OnBoostClicked();
        }
    }

    void OnInputHoverReceived(bool isOver)
    {
        if(isOver)
        {
            OnBoostClicked();
        }
    }

    /// <summary>
    /// Any drag delta, even zero, counts as collecting.
    /// </summary>
    void OnInputDragReceived(Vector3 deltaPosition)
    {
        OnBoostClicked();
    }

    /// <summary>
    /// Input is switched off before the effect, the shaman notice and the boost activation run.
    /// </summary>
    public void OnBoostClicked()
    {
        inputCtrl.setInputActiveState(false);

        collectedEffect.Play();
        controllingShaman.onBoostRemoved();
        boostSprite.GetComponent<Renderer>().enabled = false;
        waitingToDestroy = true;

        switch(boostType) {
        case BoostType.agentMoveSpeed:
            boostManager.setMoveBoostActiveState(true);
            break;

        case BoostType.agentWorkSpeed:
            boostManager.setWorkBoostActiveState(true);
            break;

        // The combined type turns on both boosts, and each of them resets its own timer.
        case BoostType.agentSpeed:
            boostManager.setMoveBoostActiveState(true);
            boostManager.setWorkBoostActiveState(true);
            break;

        }

        Global.trophyManager.updatePotionsProgress(1);
    }
}
