/*
 * Keeps this object across scene loads when keepCamera is set; otherwise destroys it in Awake.
 */
using UnityEngine;

public class cameraRetainer : MonoBehaviour
{
    public bool keepCamera;
    private void Awake()
    {
        if (keepCamera)
            DontDestroyOnLoad(this.gameObject);
        else
            Destroy(this.gameObject);
    }
}
