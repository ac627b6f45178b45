/*
 * Forwards talking hooks to the owning hero. Sitting and standing both play Saying, and stopping
 * calls StopSaying, which runs Idle.
 */
using UnityEngine;

namespace velrovik {
	public class HeroTalkSpine : HeroTalk {

		private Hero hero;

		public HeroTalkSpine(Hero hero, AudioSource heroSource) : base(heroSource) {
			this.hero = hero;
		}

		protected override void TalkingSit() {
			hero.Saying();
		}

		protected override void TalkingStand() {
			hero.Saying();
		}

		protected override void TalkingStop() {
			hero.StopSaying();
		}
	}

}
