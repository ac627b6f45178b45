/*
 * Holds callbacks for a two-step action. ActionOne starts a transition and returns its length,
 * then a looping special idle plays. ActionTwo plays a return transition, then the default idle
 * plays. Instances come only from Builder, whose setters return the builder for chaining. Each
 * follow-up idle runs in a DOTween delayed call and is skipped when the validation function
 * returns false, such as after the scene has changed.
 */
using DG.Tweening;
using System;
using PSV_Prototype;

namespace velrovik {
	public class CommonCommand {

		private readonly Func<bool> IsValidTimeToPlay;
		private readonly Func<float> ActionOne;
		private readonly Func<float> ActionTwo;
		private readonly Action ActionSpecialIdle;
		private readonly Action ActionDefaultIdle;


		/// <summary>
		/// Copies the delegates without checks. Each one must be set before the Do method that
		/// invokes it runs.
		/// </summary>
		private CommonCommand(Builder builder) {
			IsValidTimeToPlay = builder.IsValidTimeToPlay;
			ActionOne = builder.ActionOne;
			ActionTwo = builder.ActionTwo;
			ActionDefaultIdle = builder.ActionDefaultIdle;
			ActionSpecialIdle = builder.ActionSpecialIdle;
		}


		public float DoActionOne() {
			float delay = ActionOne();
			// Waits 0.01 s past the clip but returns the bare length: a 1.2 s clip schedules the
			// special idle at 1.21 s and returns 1.2.
			DOVirtual.DelayedCall(delay + 0.01f, () => {
				if (!IsValidTimeToPlay()) {
					return;
				}
				DoSpecialIdle();
			});

			return delay;
		}


		public float DoActionTwo() {
			float delay = ActionTwo();
			// Unlike DoActionOne, the += puts the 0.01 s margin into the returned value: a 1.2 s
			// clip returns 1.21.
			DOVirtual.DelayedCall(delay += 0.01f, () => {
				if (!IsValidTimeToPlay()) {
					return;
				}
				ActionDefaultIdle();
			});

			return delay;
		}


		/// <summary>
		/// Plays the special idle at once, with no validation check.
		/// </summary>
		public void DoSpecialIdle() {
			ActionSpecialIdle();
		}


		/// <summary>
		/// Its fields are public, so they can be set directly as well as through the chained
		/// setters before Build.
		/// </summary>
		public class Builder {
			public Func<bool> IsValidTimeToPlay;
			public Func<float> ActionOne;
			public Func<float> ActionTwo;
			public Action ActionSpecialIdle;
			public Action ActionDefaultIdle;

			public CommonCommand.Builder SetValidationFunction(Func<bool> IsValidTimeToPlay) {
				this.IsValidTimeToPlay = IsValidTimeToPlay;
				return this;
			}

			public CommonCommand.Builder SetActionOneFunction(Func<float> ActionOne) {
				this.ActionOne = ActionOne;
				return this;
			}

			public CommonCommand.Builder SetActionTwoFunction(Func<float> ActionTwo) {
				this.ActionTwo = ActionTwo;
				return this;
			}

			public CommonCommand.Builder SetActionSpecialIdle(Action ActionSpecialIdle) {
				this.ActionSpecialIdle = ActionSpecialIdle;
				return this;
			}

			public CommonCommand.Builder SetActionDefaultIdle(Action ActionDefaultIdle) {
				this.ActionDefaultIdle = ActionDefaultIdle;
				return this;
			}

			public CommonCommand Build() {
				return new CommonCommand(this);
			}
		}

	}
}
