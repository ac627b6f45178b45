/*
 * Single registered sound player. The first instance registers itself in Awake. PlaySound fetches
 * a clip by name through LanguageAudio, streams it on a given AudioSource or its own, and returns
 * the clip length so callers can time what follows.
 */
using UnityEngine;

namespace velrovik {

	public class MyAudioController : MonoBehaviour {

		private AudioSource soundSource;
		private static MyAudioController instance;

		private void OnDisable() {
			AudioController.StopStream(soundSource);
		}

		private void Awake() {
			// A second instance logs an error and stays unregistered, with its soundSource left
			// unset.
			if (instance != null) {
				Debug.LogError("AUDIO EXISTS ALLREADY");
				return;
			}
			instance = this;
			soundSource = GetComponent<AudioSource>();
		}

		public float PlaySound(string rscname) {
			return PlaySound(rscname, soundSource);
		}

		public float PlaySound(string rscname, AudioSource source) {
			AudioClip clip = LanguageAudio.GetSoundByName(rscname, true);
			AudioController.PlayStream(source, clip, false);
			// A missing clip returns 0, so HeroTalk's delayed callbacks fire after only their
			// margin.
			return clip == null ? 0 : clip.length;
		}

		public void EndSounds() {
			if (soundSource != null) {
				soundSource.Stop();
			}
		}

		public static MyAudioController GetInstance() {
			return instance;
		}
	}

}
