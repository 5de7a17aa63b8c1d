/*
 * One step of a tutorial. When TutorialManager activates it, it moves into place, plays its speech
 * bounce, sets which objects take input, and records any baseline it needs. While active and
 * unpaused, Update checks its advance condition each frame: elapsed time, a plot selection, a UI
 * pane, a resource increase, or a custom function. When the condition is met, it calls
 * advanceToNextPanel; click panels advance through OnInputClicked instead. Deactivation sends an
 * optional end function and destroys the panel's object.
 */
using UnityEngine;

public class TutorialPanel : MonoBehaviour
{
    public TutorialManager tutorialManager;
    public Vector3 activePos;
    public TutorialSpeech speechCtrl;
    public bool isNewSpeech = true;
    public bool deselectAll;
    public TutorialAdvance advanceType;
    public ResourceType resourceType;
    int resourceStartAmount;
    public GameObject[] clickDisableObjs;
    public GameObject[] clickEnableObjs;
    public int[] disablePaneBtnIndices;
    public Plot[] selectPlots;
    public UISelectPaneType uiSelectPaneType;
    public string customCheckFunction;
    public string customStartFunction;
    public string customEndFunction;
    public float panelTime;
    float curPanelTime;
    bool isPaused;
    bool isActive;

    void Start()
    {

    }

    public void OnPanelActivate()
    {
        this.transform.position = activePos;

        if (isNewSpeech)
        {
            speechCtrl.playBounce();
        }

        // Disabling runs before enabling, so an object in both lists ends up with input on.
        if (clickDisableObjs != null && clickDisableObjs.Length > 0)
        {
            setObjsInputState(false, clickDisableObjs);
        }

        if (clickEnableObjs != null && clickEnableObjs.Length > 0)
        {
            setObjsInputState(true, clickEnableObjs);
        }

        if (disablePaneBtnIndices != null && disablePaneBtnIndices.Length > 0)
        {
            disableSelectPaneBtns();
        }

        if (deselectAll)
        {
            tutorialManager.deselectAllPlots();
        }
        
        if(customStartFunction != string.Empty)
        {
            // Custom functions go only to this object's own components.
            SendMessage(customStartFunction, SendMessageOptions.RequireReceiver);
        }

        if(advanceType == TutorialAdvance.resourceAdd)
        {
            // Baseline for the resource check: the panel advances once the amount is above this
            // value. Spending and then regaining back to the same value does not count.
            resourceStartAmount = tutorialManager.levelManager.getResourceAmount(resourceType);
        }
        isActive = true;
    }

    public void OnPaneDeactivate()
    {
        if (customEndFunction != string.Empty)
        {
            SendMessage(customEndFunction, SendMessageOptions.RequireReceiver);
        }
        isActive = false;
        // Destroying the object means a panel cannot be activated again. Unity carries out the
        // Destroy at the end of the frame.
        Destroy(this.gameObject);
    }

    public void disableSelectPaneBtns()
    {
        tutorialManager.disableSelectPaneBtns(disablePaneBtnIndices);
    }

    //Called from Scene Manager
    void OnScenePause(bool state)
    {
        isPaused = state;
    }

    public void setObjsInputState(bool state, GameObject[] useObjs)
    {
        for (int i = 0; i < useObjs.Length; i++)
        {
            // Each object must have a Collider. For plots, the job prefab's input colliders are
            // switched to the same state.
            Collider useObjCollider = (useObjs[i].GetComponent(typeof(Collider)) as Collider);
            Plot usePlot = (Plot)useObjs[i].GetComponent(typeof(Plot));
            if (usePlot != null)
            {
                JobPrefab useJobPrefab = usePlot.getJobPrefabScript();
                if (useJobPrefab.inputColliders.Length > 0)
                {
                    foreach (Collider col in useJobPrefab.inputColliders)
                    {
                        col.enabled = state;
                    }
                }
            }
            useObjCollider.enabled = state;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isPaused)
            return;

        if (isActive)
        {
            switch (advanceType)
            {
                case TutorialAdvance.time:
                    checkPanelTime();
                    break;
                case TutorialAdvance.selection:
                    checkSelection();
                    break;
                case TutorialAdvance.uiSelect:
                    checkUISelect();
                    break;
                case TutorialAdvance.resourceAdd:
                    checkResourceAdded();
                    break;
                case TutorialAdvance.customFunction:
                    SendMessage(customCheckFunction, SendMessageOptions.RequireReceiver);
                    break;
                case TutorialAdvance.none:
                    break;
            }
        }
    }

    void checkPanelTime()
    {
        // Time accumulates only on frames where the panel is active and unpaused, because Update
        // returns before reaching this otherwise.
        curPanelTime += Time.deltaTime;
        if (curPanelTime >= panelTime)
        {
            tutorialManager.advanceToNextPanel();
        }
    }

    public void OnInputClicked()
    {
        if (advanceType == TutorialAdvance.click)
        {
            tutorialManager.advanceToNextPanel();
        }
    }

    void checkSelection()
    {
        for (int i = 0; i < selectPlots.Length; i++)
        {
            // Advances when the selected plot is any entry of selectPlots; an empty array never
            // advances.
            if (selectPlots[i] == tutorialManager.levelManager.uiManager.uiSelectManager.getSelectedPlot())
            {
                tutorialManager.advanceToNextPanel();
                break;
            }
        }
    }

    void checkUISelect()
    {
        if (uiSelectPaneType == tutorialManager.getPaneType())
        {
            tutorialManager.advanceToNextPanel();
        }
    }

    void checkResourceAdded()
    {
        if (tutorialManager.levelManager.getResourceAmount(resourceType) > resourceStartAmount)
        {
            tutorialManager.advanceToNextPanel();
        }
    }
}
