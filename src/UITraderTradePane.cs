/// <summary>
/// Sets up a trader's trade pane. The button's first hover info element takes the resource
/// received, and the button gets extra job data written as the enum name, a space and the amount
/// (for example "seeds 5") before setJobInfo runs. Only the give amount gets a text here. Both
/// icons get the money, seeds or supplies material, and other types leave the material unchanged.
/// </summary>
public class UITraderTradePane : UnityEngine.MonoBehaviour {
    public UILevelBtn tradeUIBtn;
    public UnityEngine.Material matMoney;
    public UnityEngine.Material matSeeds;
    public UnityEngine.Material matSupplies;
    public UnityEngine.GameObject iconTradeTo;
    public UnityEngine.GameObject iconTradeFor;
    public OBLEVIOText textTradeTo;
    public OBLEVIOText textTradeFor;
    public void initialize(traderJobs jobScript) {
        string jobSpecial = jobScript.tradeForResourceType.ToString() + " " + jobScript.tradeForAmount.ToString();
        this.tradeUIBtn.buttonHover.infoElements[0].resourceType = jobScript.tradeForResourceType;
        this.tradeUIBtn.setAdditionalJobData(jobSpecial);
        this.tradeUIBtn.setJobInfo();
        this.textTradeTo.setText(jobScript.tradeToAmount);
        switch (jobScript.tradeToResourceType) {
            case ResourceType.money:
                this.iconTradeTo.renderer.material = this.matMoney;
                break;
            case ResourceType.seeds:
                this.iconTradeTo.renderer.material = this.matSeeds;
                break;
            case ResourceType.supplies:
                this.iconTradeTo.renderer.material = this.matSupplies;
                break;
        }
        switch (jobScript.tradeForResourceType) {
            case ResourceType.money:
                this.iconTradeFor.renderer.material = this.matMoney;
                break;
            case ResourceType.seeds:
                this.iconTradeFor.renderer.material = this.matSeeds;
                break;
            case ResourceType.supplies:
                this.iconTradeFor.renderer.material = this.matSupplies;
                break;
        }
    }
}
