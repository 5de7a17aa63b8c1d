using UnityEngine;

//highlight of plots
public class PlotHighlight : MonoBehaviour
{
	public float pulseAmplitude = 0.05f;
	public float pulseSpeed = 5.0f;
	
	private Vector3 baseSize;
	private bool isPulsing = false;
	private float playTime = 0.0f;
	
	private bool isPaused;
	
	// Use this for initialization
	void Start ()
	{
		// The scale at Start is the rest size that pulsing grows from and resets to.
		baseSize = this.transform.localScale;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isPulsing && !isPaused){
			playTime += Time.deltaTime;
			// The offset of 0.2 biases the sine so the highlight spends more time larger than its
			// base size.
			float addSize = (Mathf.Sin(playTime*pulseSpeed) + 0.2f);
			Vector3 sizeDiff = baseSize * pulseAmplitude  * addSize;
			Vector3 newSize = new Vector3(baseSize.x + sizeDiff.x, baseSize.y + sizeDiff.y, baseSize.z + sizeDiff.z);
			this.transform.localScale = newSize;
		}
	}
	
	//set whether the highlight pulses
	public void setPulseState(bool state){
		isPulsing = state;
		if (isPulsing == false){
			//reset pulse size change
			this.transform.localScale = baseSize;
		}else{
			// Restarting from zero begins each pulse at the same phase.
			playTime = 0.0f;
		}
	}
	
	private void OnScenePause(bool state){
		isPaused = state;
	}
}
