// Stand-in for the Spine runtime (Spine, Spine.Unity): blank skeletons whose every animation lasts one second; the log shows what plays.
using UnityEngine;

namespace Spine
{
    /// <summary>Missing art: any animation name answers a blank one-second animation.</summary>
    public class Animation
    {
        public readonly string name;
        public readonly float duration;

        public Animation(string name, float duration) { this.name = name; this.duration = duration; }
    }

    public class SkeletonData
    {
        public Animation FindAnimation(string animationName) => new Animation(animationName, 1f);
    }

    public class Skeleton
    {
        readonly Component owner;

        public Skeleton(Component owner) { this.owner = owner; }

        public void SetSkin(string skinName)
        {
            Host.Log("spine", owner.gameObject.name + " skin " + skinName);
        }

        /// <summary>Puts the slots back to the skin's attachments: nothing to draw here.</summary>
        public void SetSlotsToSetupPose() { }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset
    {
        readonly SkeletonData data = new SkeletonData();

        public SkeletonData GetSkeletonData(bool quiet) => data;
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();
        public bool loop;
        [System.NonSerialized] Skeleton sk;
        [System.NonSerialized] string animationName;
        [System.NonSerialized] bool playingLoop;

        public Skeleton skeleton => sk ??= new Skeleton(this);
        public SkeletonDataAsset SkeletonDataAsset => skeletonDataAsset;

        /// <summary>Setting it starts that animation on track 0; the same looping animation is left running.</summary>
        public string AnimationName
        {
            get => animationName;
            set
            {
                if (value == animationName && loop == playingLoop) return;
                animationName = value;
                playingLoop = loop;
                if (!string.IsNullOrEmpty(value)) Host.Log("spine", gameObject.name + " " + value);
            }
        }
    }
}
