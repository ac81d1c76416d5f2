/*
 * Marker component placed on pooled instances. DisallowMultipleComponent keeps one record per
 * object, and the empty menu path hides it from the Add Component menu.
 */
namespace SG
{
    using UnityEngine;
    [DisallowMultipleComponent]
    [AddComponentMenu("")]
    public class PoolObject : MonoBehaviour
    {
        /// <summary>
        /// Used internally by pool manager to track which pool a object belongs.
        /// </summary>
        public string poolName;

        /// <summary>
        /// Used internally by pool manager to prevent pooling an already pooled object.
        /// </summary>
        public bool isPooled;
    }
}
