/*
 * On click, reloads whichever scene is current through the SceneLoader singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using PSV_Prototype;

[RequireComponent(typeof(Button))]
public class RestartButton : ButtonClickHandler {

	protected override void OnButtonClick() {
		SceneLoader.Instance.SwitchToScene(SceneLoader.Instance.GetCurrentScene());
	}

}
