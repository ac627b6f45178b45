/*
 * Base for characters. Subclasses supply Idle, Saying and MoveAnim. Hero adds linear movement
 * tweens that first turn the character toward the target X by mirroring localScale, and passes
 * speech to a HeroTalk that subclasses create in Awake. The scene recorded in Awake lets delayed
 * callbacks check the hero is still in that scene.
 */
using DG.Tweening;
using PSV_Prototype;
using System;
using UnityEngine;
using static PSV_Prototype.SceneLoader;

namespace velrovik {
	public abstract class Hero : MonoBehaviour, IDefaultAnimations, ISpeakable {

		protected Scenes scene;
		protected HeroTalk heroTalk;

		/// <summary>
		/// True when localScale.x is positive at Awake. After that, only Fliphero changes it,
		/// flipping it together with the scale sign.
		/// </summary>
		private bool lookRight;

		public abstract void Idle();
		public abstract void Saying();
		public abstract void MoveAnim();

		protected virtual void Awake() {
			// SceneLoader.Instance must exist before this Awake runs.
			scene = SceneLoader.Instance.GetCurrentScene();
			lookRight = transform.localScale.x > 0;
		}

		/// <summary>
		/// Nothing here returns to idle when the tween ends; callers can chain on the returned
		/// tween.
		/// </summary>
		public Tweener Walk(Vector3 pos, float dur) {
			MoveAnim();
			return _MoveToPos(pos, dur);
		}

		public Tweener Walk(float x, float dur) {
			MoveAnim();
			return _MoveToPosX(x, dur);
		}

		public Tweener LocalWalk(float x, float dur) {
			MoveAnim();
			return _LocalMoveToPosX(x, dur);
		}

		protected Tweener _MoveToPos(Vector3 pos, float dur) {
			CheckDirection(pos.x);
			return transform.DOMove(pos, dur).SetEase(Ease.Linear);
		}

		protected Tweener _MoveToPosX(float x, float dur) {
			CheckDirection(x);
			return transform.DOMoveX(x, dur).SetEase(Ease.Linear);
		}

		protected Tweener _LocalMoveToPosX(float x, float dur) {
			CheckDirection(x);
			return transform.DOLocalMoveX(x, dur).SetEase(Ease.Linear);
		}

		private void CheckDirection(float pos) {
			float dif = Math.Abs(transform.position.x - pos);
			// Targets within 0.01 units keep the current facing. Otherwise the hero flips when the
			// target lies on the side it is not facing. Moving from x=2 to x=-1 while facing right
			// gives a difference of 3, so the hero flips.
			if (dif > 0.01f) {
				if (transform.position.x - pos > 0 && lookRight || transform.position.x - pos < 0 && !lookRight) {
					Fliphero();
				}
			}
		}

		public void StopSaying() {
			Idle();
		}

		public void Fliphero() {
			Vector3 s = transform.localScale;
			s.x = s.x * -1;
			transform.localScale = s;
			lookRight = !lookRight;
		}

		protected bool IsTheSameScene() {
			return scene == SceneLoader.Instance.GetCurrentScene();
		}

		protected bool IsFacingRight() {
			return lookRight;
		}

		/// <summary>
		/// Returns the clip length, or 0 when the request was queued behind speech already playing.
		/// </summary>
		public float Say(string resName, bool isSitting = false) {
			return heroTalk.Say(resName, isSitting);
		}
	}

}
