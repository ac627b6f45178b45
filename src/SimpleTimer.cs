using UnityEngine;

/// <summary>
/// Простой таймер с функциями асинхронного обратного отсчета.
/// Имеет одну переменную - TargetTime, по истечению которой "Is Pause" становится "true".
/// Для старта нужно выставить TargetTime и вызвать метод StartTimer().
/// </summary>
public class SimpleTimer : MonoBehaviour {

	public float TargetTime { get; set; }
	private float currentTime;
	/// <summary>
	/// Starts paused; nothing counts down until StartTimer.
	/// </summary>
	private bool isPause = true;

	/// <summary>
	/// Copies TargetTime once here, so set it before Start runs or use SetTimerInterval.
	/// </summary>
	private void Start() {
		currentTime = TargetTime;
	}

	private void Update() {

		if (!isPause) {
			currentTime -= Time.deltaTime;
		}

		// Below zero the timer pauses itself and currentTime stays negative until reset.
		if (currentTime < 0) {
			isPause = true;
		}
	}

	public void StartTimer() {
		isPause = false;
	}

	public void StopTimer() {
		isPause = true;
		currentTime = TargetTime;
	}

	public void ResetTimer() {
		currentTime = TargetTime;
	}

	/// <summary>
	/// Toggles, so a second call resumes.
	/// </summary>
	public void PauseTimer() {
		if (!isPause) {
			isPause = true;
		} else {
			isPause = false;
		}
	}

	public float GetCurrentTime() {
		return currentTime;
	}

	public void SetTimerInterval(float time) {
		TargetTime = time;
		currentTime = TargetTime;
	}

}
