/*
 * Plays voice clips on a hero's AudioSource and drives talking poses through subclass hooks. Say
 * starts the sit or stand pose and plays the clip. After the clip's length plus 0.1 s, it clears
 * isTalking and stops the pose. A Say call made while talking is retried after the pending
 * speachDelay. Delayed callbacks are dropped if the scene has changed since construction.
 */
using DG.Tweening;
using PSV_Prototype;
using System;
using UnityEngine;

namespace velrovik {
	public abstract class HeroTalk : ISpeakable {

		private AudioSource heroSource;
		private Scenes scene;
		private bool isTalking;
		private float speachDelay;

		protected abstract void TalkingSit();
		protected abstract void TalkingStand();
		protected abstract void TalkingStop();

		protected HeroTalk(AudioSource heroSource) {
			this.heroSource = heroSource;
			scene = SceneLoader.Instance.GetCurrentScene();
		}

		public float Say(string resourceName, bool isSitting = false) {
			// Returns 0 and calls Say again after speachDelay + 0.1 s, clearing isTalking first so
			// the retry plays instead of queuing again. With 2 s of speech pending, it retries at
			// 2.1 s.
			if (isTalking) {
				DOVirtual.DelayedCall(speachDelay + 0.1f, () => {
					if (!isTheSameScene()) {
						return;
					}

					isTalking = false;
					Say(resourceName, isSitting);
				});
				return 0;
			}

			if (isSitting) {
				TalkingSit();
			} else {
				TalkingStand();
			}

			isTalking = true;

			float length = MyAudioController.GetInstance().PlaySound(resourceName, heroSource);
			// speachDelay grows by each clip's length for that clip's duration, so later requests
			// wait behind it.
			speachDelay += length;
			DOVirtual.DelayedCall(length + 0.1f, () => {
				// Lowered before the scene check, so speachDelay unwinds even when the callback
				// returns early.
				speachDelay -= length;
				if (!isTheSameScene()) {
					return;
				}
				isTalking = false;
				TalkingStop();

			});
			return length;
		}

		public float CustomAnimSay(string resName, float volume = 1) {
			float length = MyAudioController.GetInstance().PlaySound(resName, heroSource);
			// Sets the volume after the clip has already started.
			SetVolume(volume);

			isTalking = true;
			speachDelay += length;
			// No pose hooks run here. speachDelay and isTalking are reset only if the scene is
			// unchanged.
			DOVirtual.DelayedCall(length + 0.01f, () => {
				if (isTheSameScene()) {
					isTalking = false;
					speachDelay -= length;
				}
			});

			return length;
		}

		public void SetVolume(float volume) {
			// Values outside 0..1 throw instead of being clamped.
			if (volume < 0 || volume > 1) {
				throw new ArgumentException("should be in range 0..1");
			}
			heroSource.volume = volume;
		}

		private bool isTheSameScene() {
			return scene == SceneLoader.Instance.GetCurrentScene();
		}
	}

}
