/*
 * Shows frames per second on the attached TextMesh every fifth frame, from that one frame's
 * Time.deltaTime: a 0.02 s frame shows "50.0".
 */
using UnityEngine;

public class FramesPerSecond : MonoBehaviour{
	private TextMesh textObj;
	private int tick = 0;
	
	void Awake () {	
		textObj = (TextMesh) GetComponent(typeof(TextMesh));
		renderer.material.color = new Color(1.0f,0.4f,0.0f,1.0f);
	}
	
	void Update(){
		tick++;	
		if(tick == 5){
			tick = 0;
			float fps = 1 / Time.deltaTime;
			textObj.text = fps.ToString("0.0");
		}
	}
}
