/*
 * Object pools keyed by resource name. InitPool loads the prefab with Resources.Load and makes
 * inactive copies under the manager's object, each marked with PoolObject. GetObjectFromPool
 * hands one out, and an empty pool grows by its inflation type; ReturnObjectToPool deactivates
 * the object and parks it again. The manager's object is made on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SG
{
    public enum PoolInflationType
    {
        /// <summary>
        /// An empty pool makes one more object.
        /// </summary>
        INCREMENT,
        /// <summary>
        /// An empty pool makes as many objects again as it has made so far.
        /// </summary>
        DOUBLE
    }

    [DisallowMultipleComponent]
    public class ResourceManager : MonoBehaviour
    {
        private class Pool
        {
            public GameObject prefab;
            public PoolInflationType inflationType;
            public int size;
            public Stack<GameObject> available = new Stack<GameObject>();
        }

        private static ResourceManager _instance;
        private Dictionary<string, Pool> _pools = new Dictionary<string, Pool>();

        public static ResourceManager Instance
        {
            get
            {
                if (!_instance)
                {
                    _instance = new GameObject("ResourceManager").AddComponent<ResourceManager>();
                }
                return _instance;
            }
        }

        public void InitPool(string poolName, int size, PoolInflationType type = PoolInflationType.DOUBLE)
        {
            if (_pools.ContainsKey(poolName))
            {
                return;
            }
            GameObject prefab = Resources.Load<GameObject>(poolName);
            if (prefab == null)
            {
                Debug.LogError("[ResourceManager] Invalid prefab name for pooling: " + poolName);
                return;
            }
            Pool pool = new Pool { prefab = prefab, inflationType = type };
            _pools[poolName] = pool;
            AddObjects(poolName, pool, size);
        }

        private void AddObjects(string poolName, Pool pool, int count)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject go = Instantiate(pool.prefab, transform);
                go.SetActive(false);
                PoolObject poolObject = go.AddComponent<PoolObject>();
                poolObject.poolName = poolName;
                poolObject.isPooled = true;
                pool.available.Push(go);
                pool.size++;
            }
        }

        public GameObject GetObjectFromPool(string poolName, bool autoActive = true)
        {
            Pool pool;
            if (!_pools.TryGetValue(poolName, out pool))
            {
                Debug.LogError("[ResourceManager] Invalid pool name specified: " + poolName);
                return null;
            }
            if (pool.available.Count == 0)
            {
                AddObjects(poolName, pool, pool.inflationType == PoolInflationType.DOUBLE ? Mathf.Max(1, pool.size) : 1);
            }
            GameObject result = pool.available.Pop();
            result.GetComponent<PoolObject>().isPooled = false;
            if (autoActive)
            {
                result.SetActive(true);
            }
            return result;
        }

        public void ReturnObjectToPool(GameObject go)
        {
            PoolObject poolObject = go.GetComponent<PoolObject>();
            if (poolObject == null || poolObject.isPooled)
            {
                Debug.LogWarning("[ResourceManager] Not a pooled object, or already pooled: " + go.name);
                return;
            }
            go.SetActive(false);
            go.transform.SetParent(transform, false);
            poolObject.isPooled = true;
            _pools[poolObject.poolName].available.Push(go);
        }
    }
}
