/*
 * Keeps trophy achievement flags in the active profile's "trophiesAchieved" bool array, with each
 * trophy addressed by a fixed index held in the int fields. The checks that scan save data
 * overwrite their flag with the result, so they can clear it as well as set it. The single-event
 * setters only set a flag that is still false, then save the profile and show a notice. Counted
 * trophies build up in progress fields capped at their target amounts, and reaching a target calls
 * the matching setter. checkOpenTrophyRoom compares achieved flags with revealed flags, which
 * TrophyRoomCtrl updates when the room opens.
 */
using UnityEngine;

public class TrophyManager : MonoBehaviour
{
    [SerializeField] OBLEVIOProfileManager profileManager;
    /// <summary>
    /// Index 0 in the achieved and revealed arrays; the fields below give indices 1 to 17.
    /// TrophyRoomCtrl pairs each index with the same position in its trophies array.
    /// </summary>
    int trophyAdventurer;
    int trophyBronze = 1;
    int trophyEco = 2;
    int trophyGold = 3;
    int trophyHappy = 4;
    int trophyIncome = 5;
    int trophyLiberator = 6;
    int trophyLost = 7;
    int trophyMap = 8;
    int trophyMine = 9;
    int trophyMoney = 10;
    int trophyPotions = 11;
    int trophySecret = 12;
    int trophySeeds = 13;
    int trophySilver = 14;
    int trophySuperSecret = 15;
    int trophySupplies = 16;
    int trophyTreasure = 17;
    /// <summary>
    /// Target counts for the four counted trophies. The update methods clamp to them, and Trophy
    /// subtracts the stored count from them to show how many remain.
    /// </summary>
    public int mineAmount = 100000;
    public int potionsAmount = 100;
    public int seedsAmount = 10000;
    public int suppliesAmount = 10000;
    /// <summary>
    /// Read and reset by TrophyRoomCtrl.OnBtnBack. If both flags are set, challenges take
    /// precedence, and the level map flag stays set for a later close.
    /// </summary>
    [HideInInspector]
    public bool openLevelMapOnClose;
    [HideInInspector]
    public bool openChallengesOnClose;

    /// <summary>
    /// Returns true as soon as any trophy is achieved but not yet revealed, which means the room
    /// has a reveal to play. The revealed array is indexed using the achieved array's length, so it
    /// must be at least as long.
    /// </summary>
    public bool checkOpenTrophyRoom()
    {
        bool[] trophiesAch = profileManager.getDataBool("trophiesAchieved", profileManager.getActiveProfileIndex());
        bool[] trophiesRev = profileManager.getDataBool("trophiesRevealed", profileManager.getActiveProfileIndex());
        for (int i = 0; i < trophiesAch.Length; i++)
        {
            if (trophiesAch[i] && !trophiesRev[i])
            {
                return true;
            }
        }

        return false;
    }

    public void setProgressTrophiesAchievement()
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        // Example: a stored level progress of 12 sets the first two flags and leaves the third as
        // it was. This method only sets flags and never clears them.
        int progressAmount = profileManager.getDataInt("levelProgress", profileIndex)[0];
        if (progressAmount >= 1)
        {
            profileManager.setDataBool(profileIndex, "trophiesAchieved", trophyAdventurer, true);
        }
        if (progressAmount >= 10)
        {
            profileManager.setDataBool(profileIndex, "trophiesAchieved", trophyLiberator, true);
        }
        if (progressAmount >= 40)
        {
            profileManager.setDataBool(profileIndex, "trophiesAchieved", trophyLost, true);
        }
    }

    public void setTimeTrophiesAchievement()
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        int[] timeData = profileManager.getDataInt("levelsTimeData", profileIndex);
        // Each medal needs every level's time score at or above its threshold, so one lower score
        // clears that medal. An empty array grants all three.
        bool bronzeAch = true;
        bool silverAch = true;
        bool goldAch = true;
        for (int i = 0; i < timeData.Length; i++)
        {
            if (timeData[i] < (int)timeMedalType.bronze)
            {
                bronzeAch = false;
            }
            if (timeData[i] < (int)timeMedalType.silver)
            {
                silverAch = false;
            }
            if (timeData[i] < (int)timeMedalType.gold)
            {
                goldAch = false;
            }
        }
        // The results are written whether true or false, so an earned medal flag can return to
        // false. Nothing is saved here.
        profileManager.setDataBool(profileIndex, "trophiesAchieved", trophyBronze, bronzeAch);
        profileManager.setDataBool(profileIndex, "trophiesAchieved", trophySilver, silverAch);
        profileManager.setDataBool(profileIndex, "trophiesAchieved", trophyGold, goldAch);
    }

    public void setTreasureTrophyAchievement()
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        // Every map must be found. The loop stops at the first missing one, and an empty array
        // counts as all found.
        bool[] foundData = profileManager.getDataBool("mapsFound", profileIndex);

        bool foundAllMaps = true;
        for(int i = 0; i < foundData.Length; i++)
        {
            if(foundData[i] == false)
            {
                foundAllMaps = false;
                break;
            }
        }

        profileManager.setDataBool(profileIndex, "trophiesAchieved", trophyTreasure, foundAllMaps);
    }

    public void setMapSolveAchievement()
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        // Same all-true scan over puzzle completion; an empty array sets the map trophy.
        bool[] puzzleData = profileManager.getDataBool("puzzlesComplete", profileIndex);

        bool puzzleSolvedAll = true;
        for(int i = 0; i <  puzzleData.Length; i++)
        {
            if(puzzleData[i] == false)
            {
                puzzleSolvedAll = false;
                break;
            }
        }

        profileManager.setDataBool(profileIndex, "trophiesAchieved", trophyMap, puzzleSolvedAll);
    }

    public void setSecretAchievement()
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        // Same all-true scan over secret levels played; an empty array sets the flag.
        bool[] secretData = profileManager.getDataBool("secretLevelsPlayed", profileIndex);

        bool playedSecretsAll = true;
        for (int i = 0; i < secretData.Length; i++)
        {
            if (secretData[i] == false)
            {
                playedSecretsAll = false;
                break;
            }
        }

        profileManager.setDataBool(profileIndex, "trophiesAchieved", trophySecret, playedSecretsAll);
    }

    public void setSuperSecretAchievement()
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        int[] secretTimeData = profileManager.getDataInt("secretLevelsTimeData", profileIndex);

        // Every secret level needs a gold time score; an empty array counts as complete.
        bool completedSecretsAll = true;
        for (int i = 0; i < secretTimeData.Length; i++)
        {
            if (secretTimeData[i] < (int)timeMedalType.gold)
            {
                completedSecretsAll = false;
                break;
            }
        }

        // As with the other scans, the result overwrites the flag either way, and the profile is
        // not saved here.
        profileManager.setDataBool(profileIndex, "trophiesAchieved", trophySuperSecret, completedSecretsAll);
    }

    /// <summary>
    /// If the flag is already set, the method returns before saving or notifying, so repeated calls
    /// show the notice only the first time. The setters below follow the same pattern. The notice
    /// gets a text key prefixed with getTextFromID-&gt;.
    /// </summary>
    public void setEcoTrophyAchieved()
    {

        bool trophyAchieved = profileManager.getDataBool("trophiesAchieved", profileManager.getActiveProfileIndex())[trophyEco];
        if (trophyAchieved)
        {
            return;
        }

        profileManager.setDataBool(profileManager.getActiveProfileIndex(), "trophiesAchieved", trophyEco, true);
        profileManager.saveActiveProfile();
        Global.levelManager.uiManager.indicateTrophyAchieved("getTextFromID->trophyAchievedEco_Text");
    }
    public void setHappyTrophyAchieved()
    {
        bool trophyAchieved = profileManager.getDataBool("trophiesAchieved", profileManager.getActiveProfileIndex())[trophyHappy];
        if (trophyAchieved)
        {
            return;
        }

        profileManager.setDataBool(profileManager.getActiveProfileIndex(), "trophiesAchieved", trophyHappy, true);
        profileManager.saveActiveProfile();
        Global.levelManager.uiManager.indicateTrophyAchieved("getTextFromID->trophyAchievedHappy_Text");
    }
    public void setIncomeTrophyAchieved()
    {
        bool trophyAchieved = profileManager.getDataBool("trophiesAchieved", profileManager.getActiveProfileIndex())[trophyIncome];
        if (trophyAchieved)
        {
            return;
        }

        profileManager.setDataBool(profileManager.getActiveProfileIndex(), "trophiesAchieved", trophyIncome, true);
        profileManager.saveActiveProfile();
        Global.levelManager.uiManager.indicateTrophyAchieved("getTextFromID->trophyAchievedIncome_Text");
    }
    /// <summary>
    /// Also reached from updateMineProgress once the stored count reaches mineAmount.
    /// </summary>
    public void setMineTrophyAchieved()
    {
        bool trophyAchieved = profileManager.getDataBool("trophiesAchieved", profileManager.getActiveProfileIndex())[trophyMine];
        if (trophyAchieved)
        {
            return;
        }

        profileManager.setDataBool(profileManager.getActiveProfileIndex(), "trophiesAchieved", trophyMine, true);
        profileManager.saveActiveProfile();
        Global.levelManager.uiManager.indicateTrophyAchieved("getTextFromID->trophyAchievedMine_Text");
    }
    public void setMoneyTrophyAchieved()
    {
        bool trophyAchieved = profileManager.getDataBool("trophiesAchieved", profileManager.getActiveProfileIndex())[trophyMoney];
        if (trophyAchieved)
        {
            return;
        }

        profileManager.setDataBool(profileManager.getActiveProfileIndex(), "trophiesAchieved", trophyMoney, true);
        profileManager.saveActiveProfile();
        Global.levelManager.uiManager.indicateTrophyAchieved("getTextFromID->trophyAchievedMoney_Text");
    }
    public void setPotionsTrophyAchieved()
    {
        bool trophyAchieved = profileManager.getDataBool("trophiesAchieved", profileManager.getActiveProfileIndex())[trophyPotions];
        if (trophyAchieved)
        {
            return;
        }

        profileManager.setDataBool(profileManager.getActiveProfileIndex(), "trophiesAchieved", trophyPotions, true);
        profileManager.saveActiveProfile();
        Global.levelManager.uiManager.indicateTrophyAchieved("getTextFromID->trophyAchievedPotion_Text");
    }
    public void setSeedsTrophyAchieved()
    {
        bool trophyAchieved = profileManager.getDataBool("trophiesAchieved", profileManager.getActiveProfileIndex())[trophySeeds];
        if (trophyAchieved)
        {
            return;
        }

        profileManager.setDataBool(profileManager.getActiveProfileIndex(), "trophiesAchieved", trophySeeds, true);
        profileManager.saveActiveProfile();
        Global.levelManager.uiManager.indicateTrophyAchieved("getTextFromID->trophyAchievedSeeds_Text");
    }
    public void setSuppliesTrophyAchieved()
    {
        bool trophyAchieved = profileManager.getDataBool("trophiesAchieved", profileManager.getActiveProfileIndex())[trophySupplies];
        if (trophyAchieved)
        {
            return;
        }

        profileManager.setDataBool(profileManager.getActiveProfileIndex(), "trophiesAchieved", trophySupplies, true);
        profileManager.saveActiveProfile();
        Global.levelManager.uiManager.indicateTrophyAchieved("getTextFromID->trophyAchievedSupplies_Text");
    }


    /// <summary>
    /// Adds to the stored count and clamps the result to 0..mineAmount, so a negative amount can
    /// lower it but never below zero. Example: 99,950 stored plus 80 gives 100,030, which is
    /// clamped to 100,000 and calls setMineTrophyAchieved. Later calls at the cap call the setter
    /// again, but it returns early.
    /// </summary>
    public void updateMineProgress(int addAmount)
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        int[] progressAmount = profileManager.getDataInt("mineTrophyProgress", profileIndex);
        progressAmount[0] = Mathf.Clamp(progressAmount[0] + addAmount, 0, mineAmount);
        profileManager.setDataInt(profileIndex, "mineTrophyProgress", progressAmount);
        if (progressAmount[0] >= mineAmount)
        {
            setMineTrophyAchieved();
        }
        // Saved after the setter, which has already saved the active profile if the trophy was
        // new.
        profileManager.saveProfile(profileIndex);
    }
    /// <summary>
    /// Same clamp-and-check as the mine progress, against potionsAmount. Example: 98 stored plus 5
    /// stores 100 and sets the potions trophy.
    /// </summary>
    public void updatePotionsProgress(int addAmount)
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        int[] progressAmount = profileManager.getDataInt("potionsTrophyProgress", profileIndex);
        progressAmount[0] = Mathf.Clamp(progressAmount[0] + addAmount, 0, potionsAmount);
        profileManager.setDataInt(profileIndex, "potionsTrophyProgress", progressAmount);
        if (progressAmount[0] >= potionsAmount)
        {
            setPotionsTrophyAchieved();
        }
        profileManager.saveProfile(profileIndex);
    }
    /// <summary>
    /// Same clamp-and-check against seedsAmount; the count never exceeds 10,000 at the default
    /// setting.
    /// </summary>
    public void updateSeedsProgress(int addAmount)
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        int[] progressAmount = profileManager.getDataInt("seedsTrophyProgress", profileIndex);
        progressAmount[0] = Mathf.Clamp(progressAmount[0] + addAmount, 0, seedsAmount);
        profileManager.setDataInt(profileIndex, "seedsTrophyProgress", progressAmount);
        if (progressAmount[0] >= seedsAmount)
        {
            setSeedsTrophyAchieved();
        }
        profileManager.saveProfile(profileIndex);
    }
    /// <summary>
    /// Same clamp-and-check against suppliesAmount. Because of the clamp, a subtraction cannot take
    /// the count below zero.
    /// </summary>
    public void updateSuppliesProgress(int addAmount)
    {
        int profileIndex = profileManager.getActiveProfileIndex();
        int[] progressAmount = profileManager.getDataInt("suppliesTrophyProgress", profileIndex);
        progressAmount[0] = Mathf.Clamp(progressAmount[0] + addAmount, 0, suppliesAmount);
        profileManager.setDataInt(profileIndex, "suppliesTrophyProgress", progressAmount);
        if (progressAmount[0] >= suppliesAmount)
        {
            setSuppliesTrophyAchieved();
        }
        profileManager.saveProfile(profileIndex);
    }
}
