/*
 * Plays a bubble animation at random intervals: each wait is drawn between timeRange.x and
 * timeRange.y seconds, the animation restarts from frame 0, and a new wait is drawn. Pausing stops
 * the timer.
 */
using System;
using UnityEngine;

public class WaterBubble : MonoBehaviour {
	private float timer;
	public OBLEVIOAnimatedSprite bubbleAnim;
	public Vector2 timeRange;
	private float targetTime;
	private bool isPaused;

	private void Start() {
		this.targetTime = UnityEngine.Random.Range(this.timeRange.x, this.timeRange.y);
	}

	private void Update() {
		if (!this.isPaused) {
			this.timer += Time.deltaTime;
			if (this.timer >= this.targetTime) {
				this.bubbleAnim.Play(0);
				this.targetTime = UnityEngine.Random.Range(this.timeRange.x, this.timeRange.y);
				this.timer = 0f;
			}
		}
	}

	private void OnScenePause(bool state) {
		this.isPaused = state;
	}
}
