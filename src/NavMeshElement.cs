/*
 * Hides this object's renderer when a new scene loads, since hideOnPlay is always true here.
 */
using UnityEngine;

public class NavMeshElement : MonoBehaviour {

    private bool hideOnPlay = true;

	// Use this for initialization
	void OnNewSceneLoaded () 
    {
        if (hideOnPlay)
        {
            this.renderer.enabled = false;
        }
	}
}
