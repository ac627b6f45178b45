/*
 * Adds points toward maxPoints, animates a slider to the new total, and exposes itself through
 * Instance once Awake has run.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {

	public static ProgressBar Instance;

	[Range(1, 100)]
	public float fillSpeed = 10;
	public int maxPoints = 100;
	private Slider slider;
	private int totalPoints;

	private void Awake() {
		Instance = this;
		slider = GetComponent<Slider>();
		totalPoints = 0;
	}

	public void AddPoints(int points) {
		// An addition that would pass maxPoints is dropped, not clamped: at 95 of 100, adding 10
		// changes nothing.
		if (totalPoints + points <= maxPoints) {
			totalPoints += points;
			// Duration is the remaining distance divided by fillSpeed, so filling from 20 to 30 at
			// speed 10 takes 1 s.
			slider.DOValue(totalPoints, (totalPoints - slider.value) / fillSpeed).SetEase(Ease.OutQuad);
		}
	}

	public int GetCandies() {
		// Integer division, so 47 points gives 4.
		return totalPoints / 10;
	}

	public void EmptyBar() {
		totalPoints = 0;
		slider.DOValue(0, slider.value / fillSpeed / 5).SetEase(Ease.OutQuad);
	}
}
