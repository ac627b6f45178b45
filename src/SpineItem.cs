/*
 * Base for objects animated by a Spine SkeletonAnimation. It switches skins and animations by
 * name, and returns the clip's duration so callers can schedule the next step.
 * SetAnimFollowedByIdle plays a one-shot clip and queues the looping idle after that length with a
 * DOTween delayed call.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using velrovik;

[RequireComponent(typeof(SkeletonAnimation))]
public abstract class SpineItem : MonoBehaviour {

	private SkeletonAnimation skAnim;


	protected virtual void Awake() {
		skAnim = GetComponent<SkeletonAnimation>();
	}

	public void SetSkin(string skin) {
		skAnim.skeleton.SetSkin(skin);
	}

	protected void Idle() {
		ChangeAnim("idel", true);
	}

	protected float ChangeAnim(string name, bool loop) {
		skAnim.loop = loop;
		skAnim.AnimationName = name;
		return GetClipDur(name);
	}

	protected float SetAnimFollowedByIdle(string animName) {
		float delay = ChangeAnim(animName, false);
		DOVirtual.DelayedCall(delay, () => {
			Idle();
		});
		return delay;
	}

	protected float GetClipDur(string name) {
		// Duration is read from the skeleton data, not the playing track, so it is known as soon
		// as the animation is set.
		return skAnim.SkeletonDataAsset.GetSkeletonData(true).FindAnimation(name).duration;
	}

}
