/*
 * Shows and hides a pause panel and pauses or resumes the game with it. OpenPanel flips
 * panel_shown. On the tweened path, ShowPannel calls PauseToggle once per call, sets the panel's
 * scale, and turns the panel and blocker on before showing or off after hiding. A click on the
 * blocker hides the panel, so it also toggles pause. OnEnable lifts any leftover pause and resets
 * to hidden without touching pause.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PauseButton : ButtonClickHandler {

	public RectTransform panel;
	public MyCanvasBlocker blocker;
	public float animDuration;
	/// <summary>
	/// Changed only by PauseToggle. Every tweened ShowPannel call flips it once, whatever the
	/// requested panel state.
	/// </summary>
	private bool isPaused;
	private bool panel_shown;

	/// <summary>
	/// Resets to hidden through the non-tween path, which never calls PauseToggle; a pause left on
	/// while the button was disabled is lifted first.
	/// </summary>
	new public void OnEnable() {
		if (isPaused) {
			PauseToggle();
		}
		ShowPannel(false, false);

		// Paired with the removal in OnDisable, so enabling the button again never adds a second
		// handler.
		blocker.OnClick += OnBlockerClick;
	}

	public void OnDisable() {
		blocker.OnClick -= OnBlockerClick;
	}

	private void OnBlockerClick() {
		ShowPannel(false);
	}

	public void OpenPanel() {
		ShowPannel(!panel_shown);
	}

	private void ShowPannel(bool param, bool use_tween = true) {
		panel_shown = param;

		if (use_tween) {
			if (panel_shown) {
				ActivatePanelObjects(panel_shown);
			}

			// This toggles pause rather than setting it. Showing pauses and hiding resumes only
			// while the pause state matches the panel state.
			PauseToggle();

			panel.localScale = (panel_shown) ? Vector3.one : Vector3.zero;

			if (!panel_shown) {
				ActivatePanelObjects(panel_shown);
			}
		} else {
			panel.localScale = (panel_shown) ? Vector3.one : Vector3.zero;
			ActivatePanelObjects(panel_shown);
		}

	}

	private void ActivatePanelObjects(bool param) {
		panel.gameObject.SetActive(param);
		blocker.gameObject.SetActive(param);
	}

	public void PauseToggle() {
		isPaused = !isPaused;
		if (isPaused) {
			Time.timeScale = 0;
			AudioController.Pause(true);
		} else {
			Time.timeScale = 1;
			AudioController.Pause(false);
		}
	}

}
