using UnityEngine;

[ExecuteInEditMode]
public class JobPrefab : MonoBehaviour
{
	public PlotElementType elementType;
	public string uiFunction;
	public string nameTextID = "getTextFromID->"; //"getTextFromID->plotType_1_2"
	public Vector3 localPosOnPlot = new Vector3(); //the local pos relative to the plot the job is placed on
	public AgentJobSideTransform[] jobTransforms;
	public bool usesAgents = false;
	
	public bool isRegularIncome = true;
	private int baseEco = 0;
	private int finalEco = 0;
	private int baseHappy = 0;
	private int finalHappy = 0;
	private int baseIncome = 0;
	private int finalIncome = 0;

    public Collider[] inputColliders;
    
    [HideInInspector]
	public Plot controllingPlot;
	[HideInInspector]
	public bool baseElementDone;
	public bool hasGarden;
	public int structureLevel;
	public bool isBroken;
	public int jobCost;
	[HideInInspector]
	public int jobProgress;
	public int maxAgents;

	[HideInInspector]
	public string nameText;
	public bool usesIncome;
	public bool usesEco;
	public bool usesHappy;
	
	public ResourceType demoResourceReturnType;
	public int demoResourceReturnAmount;

	/// <summary>
	/// Runs in the editor too because of ExecuteInEditMode; the isPlaying guard keeps markers
	/// visible and text unresolved while editing.
	/// </summary>
	void Awake()
	{
		if(Application.isPlaying)
		{
			nameText = Global.gameText.getText(nameTextID);
			
			for(int i = 0; i < jobTransforms.Length; i++)
			{
				jobTransforms[i].sidePathCalcTransform.renderer.enabled = false;
				for(int j = 0; j < jobTransforms[i].jobPoints.Length; j++)
				{
					// Caches the world position now, so later moves of the marker transform do not
					// change where agents work.
					jobTransforms[i].jobPoints[j].jobPosition = jobTransforms[i].jobPoints[j].jobTransform.position;
					jobTransforms[i].jobPoints[j].jobTransform.renderer.enabled = false;
					if(jobTransforms[i].jobPoints[j].successiveTransform != null)
					{
						jobTransforms[i].jobPoints[j].successiveTransform.renderer.enabled = false;
					}
				}
			}
		}
	}

    void Start()
    {
        if (Application.isPlaying)
        {
            // Input colliders follow the plot's own collider state once at start; later changes to
            // the plot collider are not mirrored here.
            if (controllingPlot.inputCollider.enabled)
            {
                foreach (Collider c in inputColliders)
                {
                    c.enabled = true;
                }
            }
            else
            {
                foreach (Collider c in inputColliders)
                {
                    c.enabled = false;
                }
            }
        }
    }

	public void setBaseIncome(int amount)
	{
		baseIncome = amount;
	}

	public int getBaseIncome()
	{
		return baseIncome;
	}
	
	public void setFinalIncome(int amount)
	{
		finalIncome = amount;

		SendMessage("OnSetFinalIncome", finalIncome, SendMessageOptions.DontRequireReceiver);
	}
	
	public int getFinalIncome()
	{
		return finalIncome;
	}

	public void setBaseEco(int amount)
	{
		baseEco = amount;
	}

	public int getBaseEco()
	{
		return baseEco;
	}
	
	public void setFinalEco(int amount)
	{
		finalEco = amount;

		// Unlike setFinalIncome, this message carries no value, so receivers must read getFinalEco
		// themselves.
		SendMessage("OnSetFinalEco", SendMessageOptions.DontRequireReceiver);
	}
	
	public int getFinalEco()
	{
		return finalEco;
	}

	public void setBaseHappy(int amount)
	{
		baseHappy = amount;
	}

	public int getBaseHappy()
	{
		return baseHappy;
	}
	
	public void setFinalHappy(int amount)
	{
		finalHappy = amount;

		// Same as eco: the receiver gets no argument and must call getFinalHappy.
		SendMessage("OnSetFinalHappy", SendMessageOptions.DontRequireReceiver);
	}
	
	public int getFinalHappy()
	{
		return finalHappy;
	}

	public void addDemoResourcesForReturn(float multiplier)
	{
		ResourceType[] costTypes = controllingPlot.activeJobInfo.costTypes;

		for(int i = 0; i < costTypes.Length; i++)
		{
			if(costTypes[i] == demoResourceReturnType)
			{
				// Adds the rounded share of every cost entry whose type matches the return type,
				// e.g. cost 25 at multiplier 0.5 adds 13. The amount accumulates across calls and
				// is never reset here.
				demoResourceReturnAmount += Mathf.RoundToInt(controllingPlot.activeJobInfo.costAmounts[i] * multiplier);
			}
		}
	}
	
	public void giveReturnableResourcesToAgents(bool controlAgentRelease)
	{
		// The agent list is taken before releaseAgents, so the agents released here still receive
		// the returned resources.
		OBLEVIOAgent[] usePlotAgents = controllingPlot.getAgentsAtPlot();

		//if we're releasing agents, remember that dissapated resources are not usable and would already deduct from the final resource count, so we skip them while releasing onto plot
		if(controlAgentRelease)
		{
			controllingPlot.releaseAgents(false, false);
		}

		int agentsInvolved = usePlotAgents.Length;
		int totalResAmountCheck = demoResourceReturnAmount;
		// Integer split rounded down, e.g. 10 over 3 agents gives 3 each, with the last getting 3
		// plus the leftover 1. Divides by zero when no agents are at the plot, and the float
		// result then floors to an undefined int.
		int sharedRemainingAmount = Mathf.FloorToInt((float)totalResAmountCheck / (float)agentsInvolved); //the amount each agent receives
		
		for(int i = 0; i < agentsInvolved; i++)
		{
			usePlotAgents[i].isCarryingResource = true;
			usePlotAgents[i].resourceCarrying = demoResourceReturnType;
			usePlotAgents[i].resourceCarryAmount = sharedRemainingAmount;
			
			//subtract what we just gave away
			totalResAmountCheck -= sharedRemainingAmount;
			
			//if this is the last agent, we should give it the whole remainder!
			if(i == agentsInvolved - 1)
			{
				usePlotAgents[i].resourceCarryAmount += totalResAmountCheck;
			}
		}
	}

	void OnInputHoverReceived(bool isOver)
	{
		controllingPlot.OnInputHoverReceived(isOver);
	}

	void OnInputDownReceived(bool didHit)
	{
        controllingPlot.OnInputDownReceived(didHit);
	}

	void OnInputUpReceived(bool didHit)
	{
        controllingPlot.OnInputUpReceived(didHit);
	}

    void OnInputDragReceived(Vector3 deltaPosition)
    {
        controllingPlot.OnInputDragReceived(deltaPosition);
    }
}
