// Stand-in for PoolManager (PathologicalGames): named pools that reuse despawned instances.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        internal static void ResetStatics() => Pools.pools.Clear();
    }

    /// <summary>The pools by name; a pool is made on first use of its name.</summary>
    public class SpawnPoolsDict
    {
        internal readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>
        /// A name with no pool gets a new empty pool here, while in PoolManager pools come from
        /// SpawnPool components and an unknown name throws a KeyNotFoundException.
        /// </summary>
        public SpawnPool this[string poolName] =>
            pools.TryGetValue(poolName, out var pool) ? pool : pools[poolName] = new SpawnPool();
    }

    public class SpawnPool
    {
        readonly List<(Transform prefab, Transform instance)> items = new List<(Transform, Transform)>();

        /// <summary>The spawned instances still out (active).</summary>
        public int Count => items.Count(i => i.instance && i.instance.gameObject.activeSelf);

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            items.RemoveAll(i => !i.instance);
            Transform t = items.FirstOrDefault(i => i.prefab == prefab && !i.instance.gameObject.activeSelf).instance;
            if (t == null)
            {
                t = Object.Instantiate(prefab, pos, rot);
                items.Add((prefab, t));
            }
            t.position = pos;
            t.rotation = rot;
            t.gameObject.SetActive(true);
            return t;
        }

        public void Despawn(Transform instance)
        {
            if (instance && items.Any(i => i.instance == instance)) instance.gameObject.SetActive(false);
        }
    }
}
