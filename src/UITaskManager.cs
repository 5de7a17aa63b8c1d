/*
 * Builds and updates the level's task checklist. setupTasks turns each Task into localized base
 * text, places the background for the task count and hides unused rows. updateUITask adds a
 * remaining-count suffix to a row, and the done and undone methods swap the checkbox texture and
 * change the text alpha. All text comes from Global.gameText, looked up by keys that start with
 * the cached ID-tag prefix, with placeholders such as <COUNT_2> replaced by numbers. setupTasks
 * must run first because it caches gameText, the prefix and the base texts that the other methods
 * read.
 */
using System;
using UnityEngine;
public class UITaskManager : MonoBehaviour {
    private OBLEVIOGameText gameText;
    public GameObject taskBg;
    public UnityEngine.Vector3[] bgPosesPerTaskCount;
    private UnityEngine.Vector3 bgUsePos;
    public GameObject[] taskCheckBoxes;
    public OBLEVIOText[] taskTexts;
    public OBLEVIOEffect[] taskDoneEffects;
    /// <summary>
    /// One entry per level task, indexed like taskTexts and taskCheckBoxes; updateUITask adds
    /// suffixes to these and does not change them.
    /// </summary>
    private string[] taskBaseTexts;
    public UnityEngine.Texture2D checkBox_off;
    public UnityEngine.Texture2D checkBox_on;
    /// <summary>
    /// Prefix put in front of every text key before lookup, for example prefix + "DamTask_Text".
    /// </summary>
    private string textFromIDTag;
    public void setupTasks(Task[] levelTasks) {
        // Too many tasks only logs a warning. The loop below runs over taskCheckBoxes.Length, so
        // tasks beyond that count get no row.
        if (levelTasks.Length > this.taskTexts.Length) {
            UnityEngine.Debug.LogWarning("ERROR: not enough task text objects for the number of tasks assigned to this level");
        }
        this.gameText = Global.gameText;
        this.textFromIDTag = this.gameText.getTextFromIDTag();
        this.taskBaseTexts = new string[levelTasks.Length];
        // The entry index is the task count minus one, so three tasks use entry 2. This assumes at
        // least one task and enough entries for the count.
        this.bgUsePos = this.bgPosesPerTaskCount[levelTasks.Length - 1];
        this.taskBg.transform.localPosition = this.bgUsePos;
        for (int i = 0; i < this.taskCheckBoxes.Length; i++) {
            // Rows past the task count have their checkbox and text hidden. Used rows start
            // unchecked with their base text.
            if (i >= levelTasks.Length) {
                this.taskCheckBoxes[i].renderer.enabled = false;
                this.taskTexts[i].renderer.enabled = false;
            } else {
                this.taskCheckBoxes[i].renderer.material.SetTexture("_MainTex", this.checkBox_off);
                this.taskBaseTexts[i] = this.getBaseTaskText(levelTasks[i]);
                this.taskTexts[i].setText(this.taskBaseTexts[i]);
            }
        }
    }
    public void updateUITask(Task taskInfo, int taskIndex) {
        bool hasCount = false;
        int count = 0;
        // Only the first argument named "count" counts; if none exists, hasCount stays false and
        // no suffix is added.
        for (int i = 0; i < taskInfo.taskArgs.Length; i++) {
            if (taskInfo.taskArgs[i].name == "count") {
                hasCount = true;
                count = System.Convert.ToInt32(taskInfo.taskArgs[i].argument);
                break;
            }
        }
        string suffix = string.Empty;
        // A suffix appears only while progress is partial. Remaining must differ from the goal and
        // from zero, so for count 5 the values 4 to 1 get a suffix, while 5 and 0 show only the
        // base text.
        if (hasCount && taskInfo.remainCount != count && taskInfo.remainCount != 0) {
            string remainText = taskInfo.remainCount.ToString();
            if (taskInfo.remainCount <= 0) {
                suffix = string.Empty;
            }
            if (taskInfo.remainCount == 1) {
                // One remaining uses the singular text with <COUNT_1>; more than one uses the
                // plural text with <COUNT_2>.
                suffix = " (" + this.gameText.getText(this.textFromIDTag + "MoreTask_Text_1") + ")";
                suffix = suffix.Replace("<COUNT_1>", remainText);
            }
            if (taskInfo.remainCount > 1) {
                suffix = " (" + this.gameText.getText(this.textFromIDTag + "MoreTask_Text_2") + ")";
                // Counts above 999 go through formatValueText on the first text object; smaller
                // counts stay plain ToString.
                if (taskInfo.remainCount > 999) {
                    remainText = this.taskTexts[0].formatValueText(taskInfo.remainCount);
                }
                suffix = suffix.Replace("<COUNT_2>", remainText);
            }
        }
        // The row text is always rebuilt from the stored base text, so suffixes replace each other
        // and never pile up.
        this.taskTexts[taskIndex].setText(this.taskBaseTexts[taskIndex] + suffix);
    }
    public void updateUITaskDone(int taskIndex) {
        this.taskCheckBoxes[taskIndex].renderer.material.SetTexture("_MainTex", this.checkBox_on);
        // The done state keeps the text's own RGB and halves the alpha to 0.5, then plays that
        // row's done effect.
        UnityEngine.Color color = new UnityEngine.Color(this.taskTexts[taskIndex].textColor.r, this.taskTexts[taskIndex].textColor.g, this.taskTexts[taskIndex].textColor.b, 0.5f);
        this.taskTexts[taskIndex].renderer.material.color = color;
        this.taskDoneEffects[taskIndex].Play();
    }
    public void updateUITaskUndone(int taskIndex) {
        // Undo restores the unchecked texture and full alpha; it does not touch the done effect.
        this.taskCheckBoxes[taskIndex].renderer.material.SetTexture("_MainTex", this.checkBox_off);
        UnityEngine.Color color = new UnityEngine.Color(this.taskTexts[taskIndex].textColor.r, this.taskTexts[taskIndex].textColor.g, this.taskTexts[taskIndex].textColor.b, 1f);
        this.taskTexts[taskIndex].renderer.material.color = color;
    }
    private string getBaseTaskText(Task taskInfo) {
        // Maps a task name to its text. House, factory, construct and resource tasks share helpers
        // keyed by a text stem; fixed tasks read one key; names not listed return null.
        switch (taskInfo.taskName) {
        case "tent":
            return this.getHouseTaskText("Tent", taskInfo);
        case "trailer":
            return this.getHouseTaskText("Trailer", taskInfo);
        case "cabin":
            return this.getHouseTaskText("Cabin", taskInfo);
        case "chalet":
            return this.getHouseTaskText("Chalet", taskInfo);
        case "villa":
            return this.getHouseTaskText("Villa", taskInfo);
        case "factory":
            return this.getFactoryGreenhouseTaskText("Factory", taskInfo);
        case "greenhouse":
            return this.getFactoryGreenhouseTaskText("Greenhouse", taskInfo);
        case "hotDog":
            return this.getConstructTaskText("HotDog", taskInfo);
        case "tennis":
            return this.getConstructTaskText("Tennis", taskInfo);
        case "playground":
            return this.getConstructTaskText("Playground", taskInfo);
        case "flower":
            return this.getConstructTaskText("Flower", taskInfo);
        case "shrub":
            return this.getConstructTaskText("Shrub", taskInfo);
        case "pond":
            return this.getConstructTaskText("Pond", taskInfo);
        case "fruitTree":
            return this.getConstructTaskText("FruitTree", taskInfo);
        case "money":
            return this.getResourceTaskText("Money", taskInfo);
        case "supplies":
            return this.getResourceTaskText("Supplies", taskInfo);
        case "seeds":
            return this.getResourceTaskText("Seeds", taskInfo);
        case "workers":
            return this.getResourceTaskText("Worker", taskInfo);
        case "eco":
            return this.getResourceTaskText("Eco", taskInfo);
        case "happy":
            return this.getResourceTaskText("Happy", taskInfo);
        case "income":
            return this.getResourceTaskText("Income", taskInfo);
        case "coconutDrink":
            return this.getResourceTaskText("CoconutDrink", taskInfo);
        case "parking":
            return this.getParkingTaskText(taskInfo);
        case "animals":
            return this.gameText.getText(this.textFromIDTag + "AnimalsTask_Text");
        case "treasure":
            return this.getTreasureTaskText(taskInfo);
        case "event":
            return this.getEventTaskText(taskInfo);
        case "allBuildings":
            return this.gameText.getText(this.textFromIDTag + "AllBuildingsTask_Text");
        case "allHouses":
            return this.gameText.getText(this.textFromIDTag + "AllHousesTask_Text");
        case "gardens":
            return this.gameText.getText(this.textFromIDTag + "GardensTask_Text");
        case "debris":
            return this.gameText.getText(this.textFromIDTag + "DebrisTask_Text");
        case "noEmpty":
            return this.gameText.getText(this.textFromIDTag + "NoEmptyTask_Text");
        case "shamanFree":
            return this.gameText.getText(this.textFromIDTag + "ShamanFreeTask_Text");
        case "shamanRepair":
            return this.gameText.getText(this.textFromIDTag + "ShamanRepairTask_Text");
        case "coconutHut":
            return this.gameText.getText(this.textFromIDTag + "CoconutHutTask_Text");
        case "geyser":
            return this.getGeyserTaskText(taskInfo);
        case "lakeDrain":
            return this.gameText.getText(this.textFromIDTag + "LakeDrainTask_Text");
        case "lakeClear":
            return this.gameText.getText(this.textFromIDTag + "LakeClearTask_Text");
        case "mineRepair":
            return this.gameText.getText(this.textFromIDTag + "MineRepairTask_Text");
        case "dam":
            return this.gameText.getText(this.textFromIDTag + "DamTask_Text");
        case "pumpkin":
            return this.gameText.getText(this.textFromIDTag + "PumpkinTask_Text");
        case "traderRepair":
            return this.gameText.getText(this.textFromIDTag + "TraderRepairTask_Text");
        case "trade":
            return this.getTradeTaskText(taskInfo);
        case "caveEntrance":
            return this.gameText.getText(this.textFromIDTag + "CaveEntranceTask_Text");
        case "well":
            return this.gameText.getText(this.textFromIDTag + "WellTask_Text");
        case "stoneWall":
            return this.gameText.getText(this.textFromIDTag + "StoneWallTask_Text");
        default:
            return null;
        }
    }
    /// <summary>
    /// Reads the optional count, garden and level arguments; missing ones stay 0 or false, so count
    /// 0 or 1 uses the singular form.
    /// </summary>
    private string getHouseTaskText(string startText, Task taskInfo) {
        TaskArgument[] taskArgs = taskInfo.taskArgs;
        int count = 0;
        bool garden = false;
        int level = 0;
        for (int i = 0; i < taskArgs.Length; i++) {
            switch (taskArgs[i].name) {
            case "count":
                count = System.Convert.ToInt16(taskArgs[i].argument);
                break;
            case "garden":
                garden = System.Convert.ToBoolean(taskArgs[i].argument);
                break;
            case "level":
                level = System.Convert.ToInt16(taskArgs[i].argument);
                break;
            }
        }
        // countForm and starForm choose the singular (_1) or plural (_2) placeholder, so they must
        // match the variant the tag selects.
        int variant = 1;
        int countForm = 1;
        int starForm = 1;
        // The variant number is 1, plus 6 for plural, plus 1 for level 1 or 2 for a higher level,
        // plus 3 for a garden, giving 1 to 12. For example, count 3, level 2 and a garden give
        // 1+6+2+3 = 12, so the key is "<stem>Task_Text_12" with <HOUSE_COUNT_2> and
        // <STAR_COUNT_2>.
        if (count > 1) {
            variant += 6;
            countForm = 2;
        }
        if (level == 1) {
            variant++;
        }
        if (level > 1) {
            variant += 2;
            starForm = 2;
        }
        if (garden) {
            variant += 3;
        }
        string tag = startText + "Task_Text_" + variant.ToString();
        string result = this.gameText.getText(this.textFromIDTag + tag);
        result = result.Replace("<HOUSE_COUNT_" + countForm.ToString() + ">", count.ToString());
        // The star placeholder is filled only when a level was given; variants without a level are
        // expected to lack it.
        if (level > 0) {
            result = result.Replace("<STAR_COUNT_" + starForm.ToString() + ">", level.ToString());
        }
        return result;
    }
    private string getFactoryGreenhouseTaskText(string startText, Task taskInfo) {
        TaskArgument[] taskArgs = taskInfo.taskArgs;
        int count = 0;
        int level = 0;
        for (int i = 0; i < taskArgs.Length; i++) {
            switch (taskArgs[i].name) {
            case "count":
                count = System.Convert.ToInt16(taskArgs[i].argument);
                break;
            case "level":
                level = System.Convert.ToInt16(taskArgs[i].argument);
                break;
            }
        }
        // Same scheme as houses without the garden step, so the variant is 1 to 6. For example,
        // count 2 at level 1 gives 1+3+1 = 5.
        int variant = 1;
        int countForm = 1;
        int starForm = 1;
        if (count > 1) {
            variant += 3;
            countForm = 2;
        }
        if (level == 1) {
            variant++;
        }
        if (level > 1) {
            variant += 2;
            starForm = 2;
        }
        string tag = startText + "Task_Text_" + variant.ToString();
        string result = this.gameText.getText(this.textFromIDTag + tag);
        result = result.Replace("<OBJECT_COUNT_" + countForm.ToString() + ">", count.ToString());
        if (level > 0) {
            result = result.Replace("<STAR_COUNT_" + starForm.ToString() + ">", level.ToString());
        }
        return result;
    }
    private string getConstructTaskText(string startText, Task taskInfo) {
        TaskArgument[] taskArgs = taskInfo.taskArgs;
        // The count is always read from the first argument whatever its name; above 1 it picks the
        // _2 key and <OBJECT_COUNT_2>.
        int count = System.Convert.ToInt16(taskArgs[0].argument);
        string variant = "1";
        string oldValue = "<OBJECT_COUNT_1>";
        if (count > 1) {
            variant = "2";
            oldValue = "<OBJECT_COUNT_2>";
        }
        string tag = startText + "Task_Text_" + variant;
        string result = this.gameText.getText(this.textFromIDTag + tag);
        result = result.Replace(oldValue, count.ToString());
        return result;
    }
    private string getResourceTaskText(string startText, Task taskInfo) {
        TaskArgument[] taskArgs = taskInfo.taskArgs;
        // The amount is always read from the first argument; each case picks a key, a placeholder
        // and display text for it.
        int amount = System.Convert.ToInt32(taskArgs[0].argument);
        string tag = string.Empty;
        string oldValue = string.Empty;
        string text = string.Empty;
        switch (startText) {
        case "Money":
            // Money uses the currency-symbol text itself as the template and fills <MONEY_VAL>
            // with the formatted amount.
            tag = "CurrencySymbol_Text";
            oldValue = "<MONEY_VAL>";
            text = this.taskTexts[0].formatValueText(amount);
            break;
        case "Supplies":
            tag = "SuppliesTask_Text";
            oldValue = "<COUNT_2>";
            text = this.taskTexts[0].formatValueText(amount);
            break;
        case "Seeds":
            tag = "SeedsTask_Text";
            oldValue = "<COUNT_2>";
            text = this.taskTexts[0].formatValueText(amount);
            break;
        case "Worker":
            // Workers use the singular key at 1 or less and print the raw number without
            // formatValueText.
            if (amount <= 1) {
                tag = "WorkerTask_Text_1";
                oldValue = "<COUNT_1>";
                text = amount.ToString();
            } else {
                tag = "WorkerTask_Text_2";
                oldValue = "<COUNT_2>";
                text = amount.ToString();
            }
            break;
        case "Eco":
            tag = "EcoTask_Text";
            oldValue = "<COUNT_2>";
            text = this.taskTexts[0].formatValueText(amount);
            break;
        case "Happy":
            tag = "HappyTask_Text";
            oldValue = "<COUNT_2>";
            text = this.taskTexts[0].formatValueText(amount);
            break;
        case "Income":
            tag = "IncomeTask_Text";
            // Income nests texts: the currency-symbol text gets the formatted amount first, then
            // that whole string fills <CURRENCY_SYMBOL_WITH_MONEY_VAL> in the income text.
            oldValue = "<CURRENCY_SYMBOL_WITH_MONEY_VAL>";
            text = this.gameText.getText(this.textFromIDTag + "CurrencySymbol_Text");
            string newValue = this.taskTexts[0].formatValueText(amount);
            text = text.Replace("<MONEY_VAL>", newValue);
            break;
        case "CoconutDrink":
            tag = "CocoDrinkTask_Text";
            oldValue = "<COUNT_2>";
            text = this.taskTexts[0].formatValueText(amount);
            break;
        }
        string result = this.gameText.getText(this.textFromIDTag + tag);
        return result.Replace(oldValue, text);
    }
    private string getParkingTaskText(Task taskInfo) {
        TaskArgument[] taskArgs = taskInfo.taskArgs;
        int count = System.Convert.ToInt16(taskArgs[0].argument);
        // Each count from 1 to 4 has its own key with no placeholder; any other count returns an
        // empty string.
        switch (count) {
        case 1:
            return this.gameText.getText(this.textFromIDTag + "ParkingTask_Text_1");
        case 2:
            return this.gameText.getText(this.textFromIDTag + "ParkingTask_Text_2");
        case 3:
            return this.gameText.getText(this.textFromIDTag + "ParkingTask_Text_3");
        case 4:
            return this.gameText.getText(this.textFromIDTag + "ParkingTask_Text_4");
        default:
            return string.Empty;
        }
    }
    private string getTreasureTaskText(Task taskInfo) {
        TaskArgument[] taskArgs = taskInfo.taskArgs;
        int count = System.Convert.ToInt16(taskArgs[0].argument);
        string text;
        // Exactly 1 gives the singular key; every other count, including 0, gives the plural key.
        if (count == 1) {
            text = this.gameText.getText(this.textFromIDTag + "TreasureTask_Text");
        } else {
            text = this.gameText.getText(this.textFromIDTag + "TreasuresTask_Text");
        }
        return text;
    }
    private string getEventTaskText(Task taskInfo) {
        TaskArgument[] taskArgs = taskInfo.taskArgs;
        int count = System.Convert.ToInt16(taskArgs[0].argument);
        string text;
        // Counts above 1 use the _2 key and <COUNT_2>; 1 or less uses the _1 key and <COUNT_1>.
        if (count > 1) {
            text = this.gameText.getText(this.textFromIDTag + "EventTask_Text_2");
            text = text.Replace("<COUNT_2>", count.ToString());
        } else {
            text = this.gameText.getText(this.textFromIDTag + "EventTask_Text_1");
            text = text.Replace("<COUNT_1>", count.ToString());
        }
        return text;
    }
    private string getTradeTaskText(Task taskInfo) {
        TaskArgument[] taskArgs = taskInfo.taskArgs;
        int count = System.Convert.ToInt16(taskArgs[0].argument);
        string text;
        if (count > 1) {
            // Same singular and plural rule as event tasks, using trade keys.
            text = this.gameText.getText(this.textFromIDTag + "TradeTask_Text_2");
            text = text.Replace("<COUNT_2>", count.ToString());
        } else {
            text = this.gameText.getText(this.textFromIDTag + "TradeTask_Text_1");
            text = text.Replace("<COUNT_1>", count.ToString());
        }
        return text;
    }
    private string getGeyserTaskText(Task taskInfo) {
        TaskArgument[] taskArgs = taskInfo.taskArgs;
        int count = System.Convert.ToInt16(taskArgs[0].argument);
        string text;
        // Counts above 1 read "GeyserTask_Text"; 1 or less reads "GeyserTask1_Text". Neither has a
        // placeholder filled.
        if (count > 1) {
            text = this.gameText.getText(this.textFromIDTag + "GeyserTask_Text");
        } else {
            text = this.gameText.getText(this.textFromIDTag + "GeyserTask1_Text");
        }
        return text;
    }
}
