using UnityEngine;

namespace velrovik
{
    public enum ItemContainerType { BOX, TRASH_BOX }

    /// <summary>
    /// Reacts to a tap found by MouseClickController's raycast.
    /// </summary>
    public interface IClickable
    {
        void OnClick();
    }

    /// <summary>
    /// Dragged by MouseClickController and dropped on an object of its layer mask.
    /// </summary>
    public interface IDragable
    {
        int HitLayerMask();
        bool IsValidHit(Transform transform);
        void OnItemDrop();
        void OnItemReturn(Vector3 startingPos);
    }

    public interface IDefaultAnimations
    {
        void Idle();
        void Saying();
        void MoveAnim();
    }

    public interface ISpeakable
    {
        float Say(string resName, bool isSitting = false);
    }
}
