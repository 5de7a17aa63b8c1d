/// <summary>
/// Shows the stats pane for a selected plot: updatePane moves it into view, writes the job name,
/// and turns the income, eco and happy rows on or off from the job prefab's flags and the level's
/// active systems. Each row shows the prefab's final value. Eco and happy icons switch to frame 1
/// when their value is negative. Shown rows pack upward into slots 1 to 3, so hidden rows leave no
/// gap. hidePane only moves the pane to inactivePos.
/// </summary>
public class UISelectStats : UnityEngine.MonoBehaviour {
    public UnityEngine.Vector3 activePos;
    public UnityEngine.Vector3 inactivePos;
    public UnityEngine.Vector3 iconPos1;
    public UnityEngine.Vector3 iconPos2;
    public UnityEngine.Vector3 iconPos3;
    public UnityEngine.Vector3 textPos1;
    public UnityEngine.Vector3 textPos2;
    public UnityEngine.Vector3 textPos3;
    public OBLEVIOText textName;
    public OBLEVIOAnimatedSprite iconIncome;
    public OBLEVIOAnimatedSprite iconEco;
    public OBLEVIOAnimatedSprite iconHappy;
    public OBLEVIOText textIncome;
    public OBLEVIOText textEco;
    public OBLEVIOText textHappy;
    /// <summary>
    /// Set in Start from Global.levelManager; updatePane reads its isEcoActive and isHappyActive
    /// flags, so it relies on Start having run first.
    /// </summary>
    private LevelManager levelManager;
    private void Start() {
        this.levelManager = Global.levelManager;
    }
    /// <summary>
    /// Only the position changes; row renderers keep their last state until the next updatePane
    /// sets them again.
    /// </summary>
    public void hidePane() {
        this.transform.position = this.inactivePos;
    }
    public void updatePane(Plot selectedPlot) {
        // A null plot returns before the move, so the pane keeps its current position and
        // contents.
        if (selectedPlot == null) {
            return;
        }
        this.transform.position = this.activePos;
        // The later rows read which rows are shown to pick their slot.
        bool incomeShown = false;
        bool ecoShown = false;
        JobPrefab jobPrefabScript = selectedPlot.getJobPrefabScript();
        this.textName.setText(jobPrefabScript.nameText);
        // The income row is never repositioned here; it only decides whether the eco and happy
        // rows move up.
        if (jobPrefabScript.usesIncome) {
            incomeShown = true;
            this.iconIncome.renderer.enabled = true;
            this.textIncome.renderer.enabled = true;
            int finalIncome = jobPrefabScript.getFinalIncome();
            this.textIncome.setText(finalIncome);
        } else {
            this.iconIncome.renderer.enabled = false;
            this.textIncome.renderer.enabled = false;
        }
        if (this.levelManager.isEcoActive && jobPrefabScript.usesEco) {
            ecoShown = true;
            this.iconEco.renderer.enabled = true;
            this.textEco.renderer.enabled = true;
            int finalEco = jobPrefabScript.getFinalEco();
            this.textEco.setText(finalEco);
            // Frame 1 marks a negative value; zero and positive values use frame 0.
            if (finalEco < 0) {
                this.iconEco.setFrame(1);
            } else {
                this.iconEco.setFrame(0);
            }
            // Eco takes slot 1 when income is hidden and slot 2 when it is shown.
            if (!incomeShown) {
                this.iconEco.transform.localPosition = this.iconPos1;
                this.textEco.transform.localPosition = this.textPos1;
            } else {
                this.iconEco.transform.localPosition = this.iconPos2;
                this.textEco.transform.localPosition = this.textPos2;
            }
        } else {
            this.iconEco.renderer.enabled = false;
            this.textEco.renderer.enabled = false;
        }
        if (this.levelManager.isHappyActive && jobPrefabScript.usesHappy) {
            this.iconHappy.renderer.enabled = true;
            this.textHappy.renderer.enabled = true;
            int finalHappy = jobPrefabScript.getFinalHappy();
            this.textHappy.setText(finalHappy);
            if (finalHappy < 0) {
                this.iconHappy.setFrame(1);
            } else {
                this.iconHappy.setFrame(0);
            }
            // The happy slot is one more than the number of rows shown above it: both shown gives
            // slot 3, one gives slot 2, none gives slot 1. For example, income hidden and eco
            // shown takes the branch that ends in slot 2.
            UnityEngine.Vector3 happyIconPos = this.iconPos3;
            UnityEngine.Vector3 happyTextPos = this.textPos3;
            if (!ecoShown) {
                if (!incomeShown) {
                    happyIconPos = this.iconPos1;
                    happyTextPos = this.textPos1;
                } else {
                    happyIconPos = this.iconPos2;
                    happyTextPos = this.textPos2;
                }
            } else if (!incomeShown) {
                happyIconPos = this.iconPos2;
                happyTextPos = this.textPos2;
            }
            this.iconHappy.transform.localPosition = happyIconPos;
            this.textHappy.transform.localPosition = happyTextPos;
        } else {
            this.iconHappy.renderer.enabled = false;
            this.textHappy.renderer.enabled = false;
        }
    }
}
