/*
 * Starts a reveal by playing a sound, a movement and a focus fade together, then plays the done
 * effect and starts the reveal tutorial once the position-target message arrives.
 */
using UnityEngine;

public class Artifact : MonoBehaviour
{
    public OBLEVIOMovement artifactMove;
    public OBLEVIOAudioTransmitter revealSFX;
    public OBLEVIOFadeEffect focusFadeEffect;
    public OBLEVIOEffect doneEffect;
    public TutorialManager revealTutorial;

    public void PlaySequence()
    {
        revealSFX.Play();
        artifactMove.Play();
        focusFadeEffect.Play();
    }

    private void OnPositionTarget()
    {
        doneEffect.Play();
        revealTutorial.startTutorial();
    }

    private void OnTutorialDone()
    {
        // Hands control back to the UI manager's level-done sequence after the tutorial.
        Global.levelManager.uiManager.continueLevelDoneSequence();
    }
}
