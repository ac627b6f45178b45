/*
 * Kills every running DOTween tween and delayed call, then loads the scene chosen in the
 * Inspector, so no callback fires into the next scene.
 */
using DG.Tweening;
using UnityEngine;
using static PSV_Prototype.SceneLoader;

namespace velrovik {
	public class SkipCutScene : MonoBehaviour {

		[SerializeField]
		private PSV_Prototype.Scenes sceneGoTo;

		public void GoToScene() {
			DOTween.KillAll();
			PSV_Prototype.SceneLoader.Instance.SwitchToScene(sceneGoTo);
		}

	}

}
