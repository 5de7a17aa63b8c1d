/*
 * Plays the speech bubble bounce animation and, when one is assigned, its sound.
 */
using UnityEngine;

public class TutorialSpeech : MonoBehaviour
{
    public Animation speechBubble;
    public OBLEVIOAudioTransmitter bubbleSFX;

    public void playBounce()
    {
        speechBubble.Play();
        if (bubbleSFX != null)
        {
            bubbleSFX.Play();
        }
    }
}
