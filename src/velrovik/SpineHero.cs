/*
 * Spine-animated hero: idle, talk and walk play named Spine animations. Optional behaviours are
 * command objects that a subclass may assign, and each public wrapper throws
 * InvalidOperationException when its command is null. Sit and sleep share AbstractCommand: its
 * CommonCommand plays a one-shot transition, then a looping special idle, or the default idle
 * after getting up. Most calls return an animation length so callers can chain with delays.
 */
using DG.Tweening;
using Spine.Unity;
using System;
using UnityEngine;

namespace velrovik {
	[RequireComponent(typeof(SkeletonAnimation))]
	public abstract class SpineHero : Hero {

		private SkeletonAnimation skAnim;

		/// <summary>
		/// Null unless a subclass creates them; the wrappers below check for that.
		/// </summary>
		protected CommandSit commandSit;
		protected CommandSleep commandSleep;
		protected CommandRun commandRun;
		protected CommandLaugh commandLaugh;
		protected CommandHappy commandHappy;

		/// <summary>
		/// Used by SetSkin(int); null unless a subclass fills it.
		/// </summary>
		protected string[] skinNames;


		protected override void Awake() {
			base.Awake();

			skAnim = GetComponent<SkeletonAnimation>();
			// HeroTalkSpine calls back into Saying and StopSaying, so speech loops "talk" and then
			// returns to Idle.
			heroTalk = new HeroTalkSpine(this, GetComponent<AudioSource>());
		}

		public override void Idle() {
			// "idel" must match an animation name in the skeleton data, since GetClipDur looks it
			// up by that name.
			ChangeAnim("idel", true);
		}

		/// <summary>
		/// Sealed, so talking and walking in subclasses always use the "talk" and "walk" loops.
		/// </summary>
		public sealed override void Saying() {
			ChangeAnim("talk", true);
		}

		public sealed override void MoveAnim() {
			ChangeAnim("walk", true);
		}

		/// <summary>
		/// Returns the sit-down length; the sit idle loop starts 0.01 s after it.
		/// </summary>
		public float Sit() {
			if (commandSit == null) {
				throw new InvalidOperationException("Can't sit");
			}
			return commandSit.Sit();
		}

		/// <summary>
		/// Returns the stand-up length plus 0.01 s, because DoActionTwo adds its margin to the
		/// result.
		/// </summary>
		public float SitStand() {
			if (commandSit == null) {
				throw new InvalidOperationException("Can't sit");
			}
			return commandSit.Stand();
		}

		/// <summary>
		/// Jumps straight into the sit idle loop with no transition and no scene check.
		/// </summary>
		public void ForceSitIdle() {
			if (commandSit == null) {
				throw new InvalidOperationException("Can't sit");
			}
			commandSit.ForceSitIdle();
		}

		public float Sleep() {
			if (commandSleep == null) {
				throw new InvalidOperationException("Can't sleep");
			}
			return commandSleep.SleepDown();
		}
		public float WakeUp() {
			if (commandSleep == null) {
				throw new InvalidOperationException("Can't sleep");
			}
			return commandSleep.WakeUp();
		}

		public void ForceSleepIdle() {
			if (commandSleep == null) {
				throw new InvalidOperationException("Can't sleep");
			}
			commandSleep.ForceSleepIdle();
		}

		public Tween Run(Vector3 pos, float time) {
			if (commandRun == null) {
				throw new InvalidOperationException("Can't run");
			}
			return commandRun.Run(pos, time);
		}

		public Tween RunForward(float dist, float time) {
			if (commandRun == null) {
				throw new InvalidOperationException("Can't run");
			}
			return commandRun.RunForward(dist, time);
		}

		public Tween RunBackwards(float dist, float time) {
			if (commandRun == null) {
				throw new InvalidOperationException("Can't run");
			}
			return commandRun.RunBackwards(dist, time);
		}

		public float Laugh() {
			if (commandLaugh == null) {
				throw new InvalidOperationException("Can't laugh");
			}
			return commandLaugh.Laugh();
		}

		public float HappyJumps() {
			if(commandHappy == null) {
				throw new InvalidOperationException("Can't get happy");
			}
			return commandHappy.HappyJumps();
		}

		public void SetSkin(string skin) {
			// Resets slots to the setup pose so the new skin's attachments show at once.
			skAnim.skeleton.SetSkin(skin);
			skAnim.skeleton.SetSlotsToSetupPose();
		}

		public void SetSkin(int index) {
			if (skinNames == null) {
				throw new InvalidOperationException("no skin names available");
			}
			// There is no bounds check, so an index outside skinNames throws
			// IndexOutOfRangeException.
			skAnim.skeleton.SetSkin(skinNames[index]);
			skAnim.skeleton.SetSlotsToSetupPose();
		}

		protected void SetLayerOrder(int order) {
			// Needs a MeshRenderer on the same object; a higher order draws on top.
			GetComponent<MeshRenderer>().sortingOrder = order;
		}

		protected float ChangeAnim(string name, bool loop) {
			skAnim.loop = loop;
			skAnim.AnimationName = name;
			// Returns one cycle's length even for looping clips.
			return GetClipDur(name);
		}

		protected float GetClipDur(string name) {
			return skAnim.SkeletonDataAsset.GetSkeletonData(true).FindAnimation(name).duration;
		}

		protected float SetAnimFollowedByIdle(string animName) {
			float delay = ChangeAnim(animName, false);
			DOVirtual.DelayedCall(delay, () => {
				// Idle is skipped if the scene changed during the clip.
				if (IsTheSameScene()) {
					Idle();
				}
			});
			return delay;
		}

		/// <summary>
		/// Nested inside SpineHero so its lambdas can reach the hero's protected ChangeAnim and
		/// IsTheSameScene.
		/// </summary>
		protected abstract class AbstractCommand {
			protected SpineHero hero;
			protected CommonCommand commonCommand;

			protected AbstractCommand(SpineHero hero, string actionOneAnim, string actionTwoAnim, string specialIdleAnim) {
				this.hero = hero;
				// Action one plays actionOneAnim once and then loops specialIdleAnim. Action two
				// plays actionTwoAnim once and then returns to Idle. For example, Sit plays
				// "sit_down" and then loops "sit_idel".
				commonCommand = new CommonCommand.Builder()
					.SetActionOneFunction(() => {
						return hero.ChangeAnim(actionOneAnim, false);
					})
					.SetActionTwoFunction(() => {
						return hero.ChangeAnim(actionTwoAnim, false);
					})
					.SetActionDefaultIdle(() => {
						hero.Idle();
					})
					.SetActionSpecialIdle(() => {
						hero.ChangeAnim(specialIdleAnim, true);
					})
					.SetValidationFunction(()=> {
						return hero.IsTheSameScene();
					}).Build();
			}
		}

		protected sealed class CommandSit : AbstractCommand {

			public CommandSit(SpineHero hero) : base(hero, "sit_down", "sit_up", "sit_idel") { }

			/// <summary>
			/// The three names are the down, up and idle animations, in that order.
			/// </summary>
			public CommandSit(SpineHero hero, string sleepDownAnim, string sleepUpAnim, string sleepIdleAnim) : base(hero, sleepDownAnim, sleepUpAnim, sleepIdleAnim) { }

			public float Sit() {
				return commonCommand.DoActionOne();
			}

			public float Stand() {
				return commonCommand.DoActionTwo();
			}

			public void ForceSitIdle() {
				commonCommand.DoSpecialIdle();
			}

		}

		protected sealed class CommandSleep : AbstractCommand {

			public CommandSleep(SpineHero hero) : base(hero, "slip_down", "slip_up", "slip") { }

			public CommandSleep(SpineHero hero, string sleepDownAnim, string sleepUpAnim, string sleepIdleAnim) : base(hero, sleepDownAnim, sleepUpAnim, sleepIdleAnim) { }

			public float SleepDown() {
				return commonCommand.DoActionOne();
			}

			public float WakeUp() {
				return commonCommand.DoActionTwo();
			}

			public void ForceSleepIdle() {
				commonCommand.DoSpecialIdle();
			}

		}

		protected sealed class CommandRun {

			private SpineHero hero;
			private string runAnim;

			public CommandRun(SpineHero hero, string runAnim = "run") {
				this.hero = hero;
				this.runAnim = runAnim;
			}

			public Tweener Run(Vector3 pos, float time) {
				// The run loop keeps playing after the tween ends; nothing here restores idle.
				hero.ChangeAnim(runAnim, true);
				return hero._MoveToPos(pos, time);
			}

			public Tweener RunForward(float dist, float time) {
				return Run(dist, time, true);
			}

			public Tweener RunBackwards(float dist, float time) {
				return Run(dist, time, false);
			}

			/// <summary>
			/// Forward means the direction the hero faces. Facing right, RunForward(3) targets x+3
			/// and RunBackwards(3) targets x-3. The target then lies behind the hero, so _MoveToPos
			/// turns it around.
			/// </summary>
			private Tweener Run(float dist, float time, bool forward) {
				Vector3 pos = hero.transform.position;
				pos.x += forward
					? hero.IsFacingRight() ? dist : -dist
					: hero.IsFacingRight() ? -dist : dist;
				return Run(pos, time);
			}
		}

		protected sealed class CommandLaugh {

			private SpineHero hero;
			private string laughAnim;

			public CommandLaugh(SpineHero hero, string laughAnim = "laugh") {
				this.hero = hero;
				this.laughAnim = laughAnim;
			}

			public float Laugh() {
				// Shares SetAnimFollowedByIdle, so Idle is skipped if the scene changed during the
				// laugh.
				return hero.SetAnimFollowedByIdle(laughAnim);
			}
		}

		protected sealed class CommandHappy {

			private SpineHero hero;
			private string happyAnim;

			public CommandHappy(SpineHero hero, string happyAnim = "up_up") {
				this.hero = hero;
				this.happyAnim = happyAnim;
			}

			public float HappyJumps() {
				// Loops the jump and schedules Idle after three cycles: a 0.8 s clip gives 2.4 s.
				float length = hero.ChangeAnim(happyAnim, true) * 3;
				DOVirtual.DelayedCall(length, () => {
					if (hero.IsTheSameScene()) {
						hero.Idle();
					}
				});
				return length;
			}
		}

	}
}
