/*
 * Runs the level's day clock. After UIManager initializes, each Update adds frame time, and every
 * 15 seconds it advances the day, tells levelManager OnDayEnd and refills the progress bar. On
 * hard difficulty, passing the target day plays the lost medal's fade, drops the target medal one
 * step and fetches a new target day. Easy difficulty hides some objects and never loads target
 * days. The clock stops while paused or after OnLevelDone, and waits until uiManager.levelStarted
 * is true.
 */
using UnityEngine;

public class UITimeManager : MonoBehaviour {
	public UIManager uiManager;
	public GameObject incomeBar0;
	public GameObject incomeBar1;
	/// <summary>
	/// The bar's full length, taken from incomeBar0's starting Y scale before that scale is set to
	/// zero.
	/// </summary>
	private float incomeBarMaxLength;
	public OBLEVIOText currentText;
	public OBLEVIOText targetText;
	public OBLEVIOAudioTransmitter medalTimeLostSFX;
	public OBLEVIOFadeEffect goldMedal;
	public OBLEVIOFadeEffect silverMedal;
	public OBLEVIOFadeEffect bronzeMedal;
	private float timePerDay = 15f;
	private int currentDay;
	private int targetDay;
	private timeMedalType targetMedalType;
	[HideInInspector]
	public bool isPaused;
	[HideInInspector]
	public bool isLevelDone;
	private float dayTime;
	private OBLEVIOProfileFieldDifficulty gameDifficulty;
	public GameObject[] easyHideObjs;

	/// <summary>
	/// The full Y scale must be read before it is zeroed, or the bar would have no maximum.
	/// </summary>
	public void OnUIManagerInitialized() {
		this.gameDifficulty = Global.profileManager.getDataDifficulty(Global.profileManager.getActiveProfileIndex());
		this.incomeBarMaxLength = this.incomeBar0.transform.localScale.y;
		this.incomeBar0.transform.localScale = new Vector3(this.incomeBar0.transform.localScale.x, 0f, this.incomeBar0.transform.localScale.z);
		this.incomeBar1.transform.localPosition = this.incomeBar0.transform.localPosition;
		this.setTargetDay(timeMedalType.gold);
		this.currentDay = 1;
		this.currentText.setText(this.currentDay);
		// On easy, objects are hidden and gold is kept as the medal type; setTargetDay returned
		// early, so targetDay and targetText were not set.
		if (this.gameDifficulty == OBLEVIOProfileFieldDifficulty.easy) {
			foreach (GameObject easyHideObj in this.easyHideObjs) {
				easyHideObj.renderer.enabled = false;
				this.targetMedalType = timeMedalType.gold;
			}
		}
	}

	private void setTargetDay(timeMedalType medalType) {
		if (this.gameDifficulty == OBLEVIOProfileFieldDifficulty.easy) {
			return;
		}
		this.targetDay = this.uiManager.levelManager.getTargetDay(medalType);
		this.targetText.setText(this.targetDay);
		this.targetMedalType = medalType;
	}

	private void Update() {
		// Time advances only while unpaused, after the level starts and before it ends.
		if (!this.isPaused && this.uiManager.levelStarted && !this.isLevelDone) {
			this.updateTime();
		}
	}

	private void updateTime() {
		this.dayTime += Time.deltaTime;
		// Reaching 15 seconds resets dayTime to 0, so any extra time from that frame is dropped.
		if (this.dayTime >= this.timePerDay) {
			this.currentDay++;
			this.dayTime = 0f;
			this.currentText.setText(this.currentDay);
			this.uiManager.levelManager.OnDayEnd();
			// Medal loss happens only on hard, once currentDay passes targetDay. Gold and silver
			// only fade their icon; bronze also plays the lost sound.
			if (this.currentDay > this.targetDay && this.gameDifficulty == OBLEVIOProfileFieldDifficulty.hard) {
				OBLEVIOFadeEffect medalEffect = null;
				switch (this.targetMedalType) {
					case timeMedalType.gold:
						medalEffect = this.goldMedal;
						break;
					case timeMedalType.silver:
						medalEffect = this.silverMedal;
						break;
					case timeMedalType.bronze:
						medalEffect = this.bronzeMedal;
						this.medalTimeLostSFX.Play();
						break;
				}
				if (medalEffect != null) {
					medalEffect.Play();
				}
				// The medal type steps down and stops at none. Steps past bronze depend on the
				// timeMedalType values and getTargetDay.
				this.targetMedalType = (timeMedalType)(Mathf.Clamp((int)this.targetMedalType - 1, (int)timeMedalType.none, (int)timeMedalType.gold));
				this.setTargetDay(this.targetMedalType);
			}
		}
		this.updateIncomeBar();
	}

	private void updateIncomeBar() {
		// The bar length is the share of the day gone times the maximum; for example, 7.5 of 15
		// seconds gives half length. incomeBar1 then sits at that length past incomeBar0's X.
		float barLength = Mathf.Clamp(this.dayTime / this.timePerDay * this.incomeBarMaxLength, 0f, this.incomeBarMaxLength);
		this.incomeBar0.transform.localScale = new Vector3(this.incomeBar0.transform.localScale.x, barLength, this.incomeBar0.transform.localScale.z);
		this.incomeBar1.transform.localPosition = new Vector3(barLength + this.incomeBar0.transform.localPosition.x, this.incomeBar1.transform.localPosition.y, this.incomeBar1.transform.localPosition.z);
	}

	public void OnLevelDone() {
		this.isLevelDone = true;
	}

	private void OnScenePause(bool state) {
		this.isPaused = state;
	}

	public int getCurrentDay() {
		return this.currentDay;
	}

	public float getTimePerDay() {
		return this.timePerDay;
	}

	public timeMedalType getTargetMedalType() {
		return this.targetMedalType;
	}
}
