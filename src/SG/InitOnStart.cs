/*
 * On Start, copies totalCount into the LoopScrollRect on the same object and fills its cells. The
 * default of -1 is passed through unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SG
{
    [RequireComponent(typeof(LoopScrollRect))]
    [DisallowMultipleComponent]
    public class InitOnStart : MonoBehaviour
    {
        public int totalCount = -1;
        // Use this for initialization
        void Start()
        {
            LoopScrollRect rect = GetComponent<LoopScrollRect>();
            // totalCount is set before RefillCells so that the fill uses the configured count.
            rect.totalCount = totalCount;
            rect.RefillCells();
        }
    }
}
