/*
 * Runs the move-speed and work-speed boosts on timers. Update adds up unpaused frame time for each
 * active boost and turns it off after its duration, unless the level is already done. Agents pull
 * their current speed and animation rate from the update methods, based on which boosts are
 * active. Turning a boost on again restarts its timer from zero.
 */
using UnityEngine;

public class BoostManager : MonoBehaviour {
    [SerializeField]
    LevelManager levelManager = null;

    [HideInInspector]
    public bool agentMoveBoostActive;

    float agentMoveBoostCounter;
    /// <summary>
    /// Move boost multiplies the agent's base nav speed: a base of 3.5 becomes 7.
    /// </summary>
    float agentMoveBoostMult = 2;
    float agentMoveBoostTime = 15;

    [HideInInspector]
    public bool agentWorkBoostActive;

    float agentWorkBoostCounter;
    float agentWorkBoostMult = 3;
    float agentWorkBoostTime = 15;

    float agentSpeedBoostTime = 16;

    /// <summary>
    /// Set through the OnScenePause message. While true, Update returns at once, so boost timers
    /// freeze.
    /// </summary>
    bool isPaused;

    void OnScenePause(bool state)
    {
        isPaused = state;
    }
	
	void Update () {

        if(isPaused){
            return;
        }

        if(agentMoveBoostActive)
        {
            agentMoveBoostCounter += Time.deltaTime;

            if(agentMoveBoostCounter >= agentMoveBoostTime)
            {
                //because we need the boost to last till the end of the level
                if(levelManager.uiManager.uiTimeManager.isLevelDone){
                    // Returning here also skips the work-boost check for this frame. Because the
                    // counter stays past its limit, this happens on every frame while the level is
                    // done.
                    return;
                }

                setMoveBoostActiveState(false);
            }
        }

        if(agentWorkBoostActive)
        {
            agentWorkBoostCounter += Time.deltaTime;

            if(agentWorkBoostCounter >= agentWorkBoostTime)
            {
                //because we need the boost to last till the end of the level
                if(levelManager.uiManager.uiTimeManager.isLevelDone){
                    return;
                }

                setWorkBoostActiveState(false);
            }
        }
	}

    public void setMoveBoostActiveState(bool state)
    {
        agentMoveBoostActive = state;
        agentMoveBoostCounter = 0;

        // Toggling the move boost has the level manager push new speeds to the agents right away.
        levelManager.updateAgentsMoveSpeeds();
    }

    public void setWorkBoostActiveState(bool state)
    {
        agentWorkBoostActive = state;
        agentWorkBoostCounter = 0;

    }

    public void updateAgentMoveSpeed(OBLEVIOAgent useAgent)
    {
        if(agentMoveBoostActive)
        {
            // The boost particle is stopped only on the unboosted branch.
            useAgent.navAgent.speed = (useAgent.baseMoveSpeed * agentMoveBoostMult);
        }
        else
        {
            useAgent.navAgent.speed = useAgent.baseMoveSpeed;
            useAgent.boostMoveParticle.Stop();
        }
    }

    public void updateAgentWorkSpeed(OBLEVIOAgent useAgent)
    {
        if(agentWorkBoostActive)
        {
            // Work boost doubles the agent's active animation frame rate from its base, and the
            // false argument is passed on unchanged.
            useAgent.animActive.setFrameRate(useAgent.animActive.baseFrameRate * 2, false);
        }
        else
        {
            useAgent.animActive.setFrameRate(useAgent.animActive.baseFrameRate, false);
        }
    }

    public float getWorkBoostMult(){
        return agentWorkBoostMult;
    }

    public float getAgentWorkBoostTime(){
        return agentWorkBoostTime;
    }

    public float getAgentMoveBoostTime(){
        return agentMoveBoostTime;
    }

    public float getAgentSpeedBoostTime(){
        return agentSpeedBoostTime;
    }
}
