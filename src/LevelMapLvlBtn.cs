/*
 * Drives one level button on the map. Its look depends on whether the level is unlocked and which
 * time medal it holds. It reports clicks to the map controller and toggles a hover label showing
 * its number.
 */
using UnityEngine;

public class LevelMapLvlBtn : MonoBehaviour
{
    public LevelMapCtrl levelMapCtrl;

    OBLEVIOProfileManager profileManager;

    public Collider inputCollider;

    public int levelNumber;
    public string levelName;

    public string lakeDecision = "none";

    public GameObject pathObj = null;    
    
    public OBLEVIOAnimatedSprite btnSprite;

    public GameObject mapPieceIcon;
    public bool hasMap;
    public int mapIndex;

    public OBLEVIOEffect revealEffect;

    public GameObject hoverObj;
    public OBLEVIOText hoverText;

    /// <summary>
    /// A level is locked when it lies more than one step beyond the player's progress. Example:
    /// progress 5 unlocks levels up to 6, while level 7 shows frame 0 and has its input collider
    /// and path hidden. Unlocked levels show frames 1 to 4 for none, bronze, silver and gold.
    /// </summary>
    public void initialize(int levelProgress, timeMedalType medalType)
    {
        hoverText.setText(levelNumber.ToString());

        hoverObj.SetActive(false);

        profileManager = Global.profileManager;

        if (levelProgress + 1 < levelNumber)
        {
            this.btnSprite.setFrame(0);

            this.inputCollider.gameObject.SetActive(false);

            if (pathObj != null)
                pathObj.renderer.enabled = false;
        }
        else
        {
            switch (medalType)
            {
                case timeMedalType.none:
                    this.btnSprite.setFrame(1);
                    break;
                case timeMedalType.bronze:
                    this.btnSprite.setFrame(2);
                    break;
                case timeMedalType.silver:
                    this.btnSprite.setFrame(3);
                    break;
                case timeMedalType.gold:
                    this.btnSprite.setFrame(4);
                    break;
            }
            // For a button that holds a map piece, the icon shows only while mapsFound at mapIndex
            // is false.
            if (hasMap)
            {
                bool[] mapsFound = profileManager.getDataBool("mapsFound", profileManager.getActiveProfileIndex());
                if (mapsFound[mapIndex])
                {
                    mapPieceIcon.renderer.enabled = false;
                }
                else
                {
                    mapPieceIcon.renderer.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Click handler that makes this button the map's active level.
    /// </summary>
    void OnLevelBtn()
    {
        levelMapCtrl.setActiveLevel(this);
    }

    public void playRevealEffect()
    {
        revealEffect.Play();
    }

    void OnInputHoverReceived(bool isOver)
    {
        if (isOver)
        {
            hoverObj.SetActive(true);
        }
        else
        {
            hoverObj.SetActive(false);
        }
    }

}
