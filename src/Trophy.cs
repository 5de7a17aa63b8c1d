/*
 * Drives one trophy's display in the trophy room. At start it may append a remaining-count note to
 * its hover text. It hides itself or plays its reveal effects when the room controller asks, and
 * it shows its hover object on pointer input. TrophyRoomCtrl remembers the one hover object
 * currently shown, so each new hover or press first hides the previous one. Progress targets come
 * from Global.trophyManager and the current count from the active profile's save field.
 */
using UnityEngine;

public class Trophy : MonoBehaviour
{
    public TrophyRoomCtrl trophyRoomCtrl;
    public GameObject hoverObj;
    public ParticleSystem revealParticle;
    public Animation revealAnim;
    public OBLEVIOFadeEffect revealGlowFade;
    public OBLEVIOFadeEffect revealTrophyFade;
    public OBLEVIOAudioTransmitter revealSFX;

    public bool isProgressTrophy;
    public OBLEVIOText hoverText;
    public string hoverTextID;
    public string progressSaveField;
    int completeAmount;
    
    // Use this for initialization
    void Start ()
    {
        // The target count is chosen by save field name. Any other name leaves completeAmount at
        // 0, so with a non-negative stored count the remaining-count note below never appears.
        switch (progressSaveField)
        {
            case "mineTrophyProgress":
                completeAmount = Global.trophyManager.mineAmount;
                break;
            case "potionsTrophyProgress":
                completeAmount = Global.trophyManager.potionsAmount;
                break;
            case "seedsTrophyProgress":
                completeAmount = Global.trophyManager.seedsAmount;
                break;
            case "suppliesTrophyProgress":
                completeAmount = Global.trophyManager.suppliesAmount;
                break;
        }

        if (isProgressTrophy)
        {
            // Only the first entry of the stored int array is read as the current count.
            int curAmount = Global.profileManager.getDataInt(progressSaveField, Global.profileManager.getActiveProfileIndex())[0];
            if (curAmount < completeAmount)
            {
                // Example: a target of 100 with 97 stored gives 3, which takes the plural text and
                // puts the formatted 3 in place of <COUNT_2>. With 99 stored it gives 1, which
                // takes the singular text.
                int progressAmount = completeAmount - curAmount;
                string progressText = string.Empty;
                if (progressAmount > 1)
                {
                    string formatNumber = hoverText.formatValueText(progressAmount);
                    progressText = "  (" + Global.gameText.getText(Global.gameText.getTextFromIDTag() + "MoreTask_Text_2") + ")";
                    progressText = progressText.Replace("<COUNT_2>",formatNumber);
                }
                else
                {
                    progressText = "  (" + Global.gameText.getText(Global.gameText.getTextFromIDTag() + "MoreTask_Text_1") + ")";
                    progressText = progressText.Replace("<COUNT_1>",progressAmount.ToString());
                }
                // The note follows the localized hover text. Once the target is reached, setText
                // is not called here, so the hover text keeps whatever it already had.
                string hoverSetText = Global.gameText.getText(Global.gameText.getTextFromIDTag() + hoverTextID) + progressText;
                hoverText.setText(hoverSetText);
            }
        }
            // The hover object starts hidden for every trophy, progress or not.
            hoverObj.SetActive(false);
	}
	
    public void hideTrophy()
    {
        // Only the renderer is switched off, not the object, so a later PlayReveal can still run
        // on this trophy.
        revealTrophyFade.renderer.enabled = false;
    }

    /// <summary>
    /// TrophyRoomCtrl calls this through Invoke with a staggered delay. The particle, animation,
    /// both fades and the sound all start together.
    /// </summary>
    public void PlayReveal()
    {
        revealParticle.Play();
        revealAnim.Play();
        revealGlowFade.Play();
        revealTrophyFade.Play();
        revealSFX.Play();
    }

    void OnInputHoverReceived(bool didHit)
    {
        // Hides whichever hover object was last shown, possibly another trophy's, so at most one
        // stays visible.
        GameObject activeHover = trophyRoomCtrl.getActiveHover();
        if (activeHover != null)
        {
            activeHover.SetActive(false);
        }
            
        if (didHit)
        {
            hoverObj.SetActive(true);
            trophyRoomCtrl.setActiveHover(this.hoverObj);
        }
        else
        {
            hoverObj.SetActive(false);
        }
        
    }
    /// <summary>
    /// A press is handled like a hover: it also shows this trophy's hover object and makes it the
    /// active one.
    /// </summary>
    void OnInputDownReceived(bool didHit)
    {
        GameObject activeHover = trophyRoomCtrl.getActiveHover();
        if (activeHover != null)
        {
            activeHover.SetActive(false);
        }

        if (didHit)
        {
            hoverObj.SetActive(true);
            trophyRoomCtrl.setActiveHover(this.hoverObj);
        }
        else
        {
            hoverObj.SetActive(false);
        }
    }
}
