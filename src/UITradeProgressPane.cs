/// <summary>
/// Fills a trade progress pane from a trader job: both amount texts are set, and each icon gets the
/// material for money, seeds or supplies. Any other resource type leaves that icon's current
/// material in place.
/// </summary>
public class UITradeProgressPane : UIProgressPane {
    public UnityEngine.Material matMoney;
    public UnityEngine.Material matSeeds;
    public UnityEngine.Material matSupplies;
    public UnityEngine.GameObject iconTradeTo;
    public UnityEngine.GameObject iconTradeFor;
    public OBLEVIOText textTradeTo;
    public OBLEVIOText textTradeFor;
    public void initialize(traderJobs jobScript) {
        this.textTradeTo.setText(jobScript.tradeToAmount);
        this.textTradeFor.setText(jobScript.tradeForAmount);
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
