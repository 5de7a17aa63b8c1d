/*
 * Runs a sequence of TutorialPanel objects for a level. Input is blocked when the scene loads. The
 * first panel activates immediately, when the level reports ready, or when startTutorial is
 * called, and each panel calls advanceToNextPanel to hand over to the next. After the last panel,
 * or on skip, endTutorial gives input back to the listed objects and sends an optional end
 * function. Panels reach the UI through the wrapper methods here, and a scene pause stops the
 * start check.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
    public LevelManager levelManager;
    [HideInInspector]
    public UIManager uiManager;
    [HideInInspector]
    public OBLEVIOInputReceiver inputReceiver;
    public TutorialPanel[] panels;
    public GameObject[] onEndEnableInputObjs;
    public bool deselectAllOnEnd = true;
    public bool showFirstMoveTutOnStart = true;
    public bool showFirstMoveTutOnEnd = true;
    public string onStartCustomFunction;
    public string onEndCustomFunction;
    public GameObject ObjCallEndFunctionOn;
    /// <summary>
    /// Index of the panel currently showing. It only increases, and the panels before it have
    /// destroyed themselves on deactivation.
    /// </summary>
    int activePanelIndex;
    public TutorialStart startType;
    OBLEVIOAnimatedSprite[] arrows;
    bool isPaused;
    bool isCheckStart;
    [HideInInspector]
    public bool tutorialSkipped;

    void OnNewSceneLoaded()
    {
        // Finds the input receiver on this object and the scene's UIManager, hides the receiver,
        // and turns its input off until unblockInput runs.
        inputReceiver = (OBLEVIOInputReceiver)GetComponent(typeof(OBLEVIOInputReceiver));
        uiManager = (UIManager)FindObjectOfType(typeof(UIManager));
        inputReceiver.renderer.enabled = false;
        inputReceiver.setInputActiveState(false, true);
        if (uiManager != null && !showFirstMoveTutOnStart)
        {
            uiManager.hideFirstMoveTut();
        }
    }

    /// <summary>
    /// With onCall nothing is armed. Otherwise Update calls checkStart on every unpaused frame
    /// until startTutorial clears the flag. An empty panel list never arms it.
    /// </summary>
    void OnLoadedSceneStart()
    {
        if (startType == TutorialStart.onCall)
        {
            return;
        }
        if (panels.Length > 0)
        {
            isCheckStart = true;
        }
    }

    //Called from Scene Manager
    void OnScenePause(bool state)
    {
        isPaused = state;
    }

    void Update()
    {
        if (isPaused)
            return;

        if (isCheckStart)
        {
            checkStart();
        }
    }

    void checkStart()
    {
        switch (startType)
        {
            case TutorialStart.immediate:
                startTutorial();
                break;
            case TutorialStart.levelReady:
                checkLevelReady();
                break;
            case TutorialStart.onCall:
                break;
        }
    }

    void checkLevelReady()
    {
        if (levelManager.getLevelReady())
        {
            startTutorial();
        }
    }

    public void startTutorial()
    {
        if(panels.Length > 0)
        {
            isCheckStart = false;
            // Input stays off for 0.75 s after the first panel activates.
            Invoke("unblockInput", 0.75f);
            panels[activePanelIndex].OnPanelActivate();
        }

        // Runs even when there are no panels. The function goes to ObjCallEndFunctionOn when it is
        // set, otherwise to this object. RequireReceiver makes Unity log an error if nothing
        // handles it.
        if(onStartCustomFunction != string.Empty)
        {
            if(ObjCallEndFunctionOn != null)
            {
                ObjCallEndFunctionOn.SendMessage(onStartCustomFunction, SendMessageOptions.RequireReceiver);
            }
            else
            {
                SendMessage(onStartCustomFunction, SendMessageOptions.RequireReceiver);
            }
        }
    }

    void unblockInput()
    {
        inputReceiver.setInputActiveState(true, true);
    }

    void OnInputUpReceived(bool didHit)
    {
        if (didHit)
        {
            // Forwards a release that hit to the active panel, which advances only if its type is
            // click.
            panels[activePanelIndex].OnInputClicked();
        }
    }

    public Plot getSelectedPlot()
    {
        return uiManager.getSelectedPlot();
    }

    public UISelectPaneType getPaneType()
    {
        return uiManager.getPaneType();
    }

    public void disableSelectPaneBtns(int[] indices)
    {
        uiManager.disableUISelectBtns(indices);
    }

    public void deselectAllPlots()
    {
        uiManager.deselectAllPlots();
    }

    public void advanceToNextPanel()
    {
        // Deactivation destroys the old panel before the next one activates. After the last panel,
        // the tutorial ends.
        panels[activePanelIndex].OnPaneDeactivate();

        if (activePanelIndex < panels.Length - 1)
        {
            activePanelIndex += 1;
            panels[activePanelIndex].OnPanelActivate();
        }
        else
        {
            endTutorial();
        }
    }

    void endTutorial()
    {
        // Input is turned off before the listed objects get input back, then the end function is
        // sent. A pending unblock from the start is dropped so it cannot turn input back on.
        CancelInvoke("unblockInput");
        inputReceiver.setInputActiveState(false, true);
        // Each listed object must have a Collider, because it is enabled without a check.
        enableObjsInput();

        if (uiManager != null)
        {
            if (deselectAllOnEnd)
            {
                uiManager.deselectAllPlots();
            }

            if (showFirstMoveTutOnEnd)
            {
                if (!levelManager.getLevelStarted())
                {
                    uiManager.showFirstMoveTut();
                }
            }
        }
    }

    /// <summary>
    /// For each listed object, turns on its own collider and, if it is a plot, its job prefab's
    /// input colliders. It then sends the end function the same way the start function was sent.
    /// </summary>
    void enableObjsInput()
    {
        for (int i = 0; i < onEndEnableInputObjs.Length; i++)
        {
            Collider useObjCollider = (onEndEnableInputObjs[i].GetComponent(typeof(Collider)) as Collider);
            Plot usePlot = (Plot)onEndEnableInputObjs[i].GetComponent(typeof(Plot));
            if (usePlot != null)
            {
                JobPrefab useJobPrefab = usePlot.getJobPrefabScript();
                if (useJobPrefab.inputColliders.Length > 0)
                {
                    foreach (Collider col in useJobPrefab.inputColliders)
                    {
                        col.enabled = true;
                    }
                }
            }
            useObjCollider.enabled = true;
        }
        if (onEndCustomFunction != string.Empty)
        {
            if (ObjCallEndFunctionOn != null)
            {
                ObjCallEndFunctionOn.SendMessage(onEndCustomFunction, SendMessageOptions.RequireReceiver);
            }
            else
            {
                SendMessage(onEndCustomFunction, SendMessageOptions.RequireReceiver);
            }
        }
    }

    /// <summary>
    /// Deactivates every panel still present. Panels destroyed earlier compare equal to null in
    /// Unity, so they are skipped.
    /// </summary>
    public void skipTutorial()
    {
        tutorialSkipped = true;
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i] != null)
            {
                panels[i].OnPaneDeactivate();
            }
        }
        endTutorial();
    }
}
