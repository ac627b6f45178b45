/*
 * Maps the talking hooks to Animator triggers for sitting, standing and stopping speech.
 */
using Spine.Unity;
using UnityEngine;

namespace velrovik {
	[RequireComponent(typeof(Animator))]
	public class HeroTalkAnim : HeroTalk {

		private Animator heroAnimator;

		/// <summary>
		/// AnimHero passes in the Animator and AudioSource from its own GameObject.
		/// </summary>
		public HeroTalkAnim(Animator heroAnimator, AudioSource source) : base(source) {
			this.heroAnimator = heroAnimator;
		}

		protected override void TalkingSit() {
			heroAnimator.SetTrigger("talkingSit");
		}

		protected override void TalkingStand() {
			heroAnimator.SetTrigger("talkingStand");
		}

		protected override void TalkingStop() {
			heroAnimator.SetTrigger("talkingIdleStop");
		}
	}

}
