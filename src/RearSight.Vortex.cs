using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public partial class RearSight
{
    /// <summary>
    /// A spawned vortex goes back to its pool after vortexDuration.
    /// </summary>
    private void OnVortexSpawn(Transform vortex)
    {
        DOVirtual.DelayedCall(vortexDuration, () => PoolManager.Pools["Vortex"].Despawn(vortex));
    }
}
