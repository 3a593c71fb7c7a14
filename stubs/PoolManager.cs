// Stand-in for PoolManager (PathologicalGames): named SpawnPools that hand out instances of
// prefabs, reusing despawned ones; prefab pools with preload, culling of despawned instances and
// an instance limit that may recycle the oldest (FIFO).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public sealed class SpawnPoolsDict
    {
        internal readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key] { get { return pools[key]; } }

        public SpawnPool Create(string poolName)
        {
            return new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
        }

        public bool Destroy(string poolName)
        {
            if (!pools.TryGetValue(poolName, out SpawnPool pool)) return false;
            pools.Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }

        public void DestroyAll()
        {
            foreach (SpawnPool pool in pools.Values.ToList()) Object.Destroy(pool.gameObject);
            pools.Clear();
        }

        internal void Add(SpawnPool pool)
        {
            if (pools.ContainsKey(pool.poolName))
            {
                Debug.LogError("A pool with the name " + pool.poolName + " already exists.");
                return;
            }
            pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out SpawnPool found) && found == pool) pools.Remove(pool.poolName);
        }
    }

    public sealed class PrefabsDict : Dictionary<string, Transform>
    {
    }

    public sealed class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool cullDespawned;
        public int cullAbove = 50;
        public int cullDelay = 60;
        public bool limitInstances;
        public int limitAmount = 100;
        public bool limitFIFO;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();
        internal bool culling;

        public PrefabPool(Transform prefab) { this.prefab = prefab; }

        internal int total { get { return spawned.Count + despawned.Count; } }
    }

    public sealed class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public PrefabsDict prefabs = new PrefabsDict();
        readonly List<PrefabPool> prefabPools = new List<PrefabPool>();
        readonly List<Transform> spawned = new List<Transform>();

        public Transform group { get; private set; }
        public int Count { get { return spawned.Count; } }
        public Transform this[int index] { get { return spawned[index]; } }

        void Awake()
        {
            if (poolName == "") poolName = name.Replace("Pool", "");
            group = transform;
            PoolManager.Pools.Add(this);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (prefabs.ContainsKey(prefabPool.prefab.name))
            {
                Debug.LogError("A PrefabPool of " + prefabPool.prefab.name + " already exists in " + poolName + ".");
                return;
            }
            prefabPools.Add(prefabPool);
            prefabs[prefabPool.prefab.name] = prefabPool.prefab;
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform inst = NewInstance(prefabPool);
                inst.gameObject.SetActive(false);
                prefabPool.despawned.Add(inst);
            }
        }

        public Transform Spawn(Transform prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity); }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            PrefabPool pp = prefabPools.FirstOrDefault(p => p.prefab == prefab);
            if (pp == null)
            {
                pp = new PrefabPool(prefab) { preloadAmount = 0 };
                CreatePrefabPool(pp);
            }
            Transform inst;
            if (pp.despawned.Count > 0)
            {
                inst = pp.despawned[0];
                pp.despawned.RemoveAt(0);
            }
            else if (pp.limitInstances && pp.spawned.Count >= pp.limitAmount)
            {
                if (!pp.limitFIFO) return null;
                inst = pp.spawned[0];
                Despawn(inst);
                pp.despawned.Remove(inst);
            }
            else
            {
                inst = NewInstance(pp);
            }
            pp.spawned.Add(inst);
            spawned.Add(inst);
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            return inst;
        }

        Transform NewInstance(PrefabPool pp)
        {
            Transform inst = Instantiate(pp.prefab);
            inst.name = pp.prefab.name + (pp.total + 1).ToString("000");
            inst.parent = group;
            return inst;
        }

        public void Despawn(Transform instance)
        {
            PrefabPool pp = prefabPools.FirstOrDefault(p => p.spawned.Contains(instance));
            if (pp == null)
            {
                Debug.LogError(instance.name + " isn't spawned in " + poolName + ".");
                return;
            }
            pp.spawned.Remove(instance);
            spawned.Remove(instance);
            pp.despawned.Add(instance);
            instance.gameObject.SetActive(false);
            if (pp.cullDespawned && !pp.culling && pp.total > pp.cullAbove)
            {
                pp.culling = true;
                StartCoroutine(CullDespawned(pp));
            }
        }

        public void Despawn(Transform instance, float seconds)
        {
            StartCoroutine(DespawnLater(instance, seconds));
        }

        IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (spawned.Contains(instance)) Despawn(instance);
        }

        /// <summary>
        /// This stub removes every despawned instance above cullAbove in one pass after a single
        /// cullDelay, whereas the real PrefabPool removes at most cullMaxPerPass instances per pass
        /// and repeats after each delay.
        /// </summary>
        IEnumerator CullDespawned(PrefabPool pp)
        {
            yield return new WaitForSeconds(pp.cullDelay);
            while (pp.total > pp.cullAbove && pp.despawned.Count > 0)
            {
                Transform extra = pp.despawned[pp.despawned.Count - 1];
                pp.despawned.Remove(extra);
                Destroy(extra.gameObject);
            }
            pp.culling = false;
        }
    }
}
