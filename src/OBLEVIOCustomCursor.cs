/*
 * A custom cursor sprite that survives scene loads, follows the mouse plus an offset while
 * visible, and shows the texture for each CursorState.
 */
using UnityEngine;

public class OBLEVIOCustomCursor : MonoBehaviour
{
	public Vector3 offset;
	public Texture normalTex;
	public Texture hoverTex;
	public Texture downTex;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void Update()
	{
		if (renderer.enabled) {
			// Input.mousePosition has z 0, so the world point sits at the camera's depth; offset
			// shifts it, including along z.
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Vector3 pos = mousePos + offset;
			transform.position = pos;
		}
	}
	
	public void setVisible(bool state)
	{
		renderer.enabled = state;
	}
	
	public void setState(CursorState useState)
	{
		switch (useState) {
		case CursorState.normal :
			renderer.material.SetTexture("_MainTex", normalTex);
			break;
		case CursorState.hover :
			renderer.material.SetTexture("_MainTex", hoverTex);
			break;
		case CursorState.down :
			renderer.material.SetTexture("_MainTex", downTex);
			break;
		}
	}
}
