/*
 * Takes list cells from a pool keyed by prefabName and returns them to it. The pool is created on
 * the first request, with poolSize objects and the DOUBLE inflation type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SG;
namespace UnityEngine.UI
{
    [Serializable]
    public class LoopScrollPrefabSource
    {
        public string prefabName;
        public int poolSize = 5;

        /// <summary>
        /// Private, so it is not serialized: the pool is set up on the first GetObject call of each
        /// run.
        /// </summary>
        private bool inited = false;

        public virtual GameObject GetObject()
        {
            if (!inited)
            {
                ResourceManager.Instance.InitPool(prefabName, poolSize, PoolInflationType.DOUBLE);
                inited = true;
            }
            return ResourceManager.Instance.GetObjectFromPool(prefabName, true);
        }

        public virtual void ReturnObject(Transform go)
        {
            // Cells get a chance to clean up before pooling. DontRequireReceiver lets a cell lack
            // a ScrollCellReturn method without an error.
            go.SendMessage("ScrollCellReturn", SendMessageOptions.DontRequireReceiver);
            ResourceManager.Instance.ReturnObjectToPool(go.gameObject);
        }
    }
}
