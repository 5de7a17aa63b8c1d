using UnityEngine;
using System;

public class TreeSway : MonoBehaviour 
{
	public Animation swayAnim;

	/// <summary>
	/// Plays swayAnim once after a random delay of 0 to 2.8 seconds.
	/// </summary>
	private void Start()
	{
		float randTime = UnityEngine.Random.Range(0f, 2.8f);

		Invoke("PlaySway", randTime);
	}

	private void PlaySway()
	{
		swayAnim.Play();	
	}

}
