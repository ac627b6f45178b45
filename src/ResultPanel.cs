/*
 * A coroutine waits one second, then reveals the first result stars one at a time.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class ResultPanel : MonoBehaviour {

	public GameObject panel;
	public GameObject blocker;
	public GameObject[] stars;
	public GameObject starsParticles;

	private IEnumerator ShowStars(int result) {
		yield return new WaitForSeconds(1);

		// result must not exceed stars.Length. Each star scales up to 1 with an overshoot ease and
		// spawns particles, 0.3 s apart.
		for (int i = 0; i < result; i++) {

			stars[i].transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
			Instantiate(starsParticles, stars[i].transform.position, Quaternion.identity);
			yield return new WaitForSeconds(0.3f);
		}
	}

}
