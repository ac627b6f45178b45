/*
 * Hero driven by an Animator: each animation hook fires a trigger, and speech goes through
 * HeroTalkAnim using the same Animator and AudioSource.
 */
using UnityEngine;

namespace velrovik {

	public class AnimHero : Hero {

		protected Animator animator;

		protected override void Awake() {
			// Runs first so the scene and facing are recorded before talk is set up.
			base.Awake();

			animator = GetComponent<Animator>();
			heroTalk = new HeroTalkAnim(animator, GetComponent<AudioSource>());
		}

		public override void Idle() {
			animator.SetTrigger("idle");
		}

		public override void Saying() {
			animator.SetTrigger("doSay");
		}

		public override void MoveAnim() {
			animator.SetTrigger("move");
		}

	}

}
