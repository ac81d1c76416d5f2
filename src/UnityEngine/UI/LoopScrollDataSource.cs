/*
 * Ways of feeding a pooled cell its content. Each ProvideData sends a message to the cell's
 * GameObject: either the bare index, as ScrollCellIndex, or the array element at that index, as
 * ScrollCellContent. A component on the cell with a method of that name does the filling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace UnityEngine.UI
{
    public abstract class LoopScrollDataSource
    {
        public abstract void ProvideData(Transform transform, int idx);
    }
    public class LoopScrollSendIndexSource : LoopScrollDataSource
    {
        /// <summary>
        /// The private constructor and the static Instance give a single shared object, which holds
        /// no state.
        /// </summary>
        private LoopScrollSendIndexSource() { }
        public static readonly LoopScrollSendIndexSource Instance = new LoopScrollSendIndexSource();

        public override void ProvideData(Transform transform, int idx)
        {
            // SendMessage requires a receiver by default, so a cell with no ScrollCellIndex method
            // logs an error.
            transform.SendMessage("ScrollCellIndex", idx);
        }
    }

    public class LoopScrollArraySource<T> : LoopScrollDataSource
    {
        private T[] objectsToFill;

        public LoopScrollArraySource(T[] objectsToFill)
        {
            this.objectsToFill = objectsToFill;
        }

        public override void ProvideData(Transform transform, int idx)
        {
            // idx must lie within the array. The array is held by reference, so later changes to
            // its elements show on the next fill.
            transform.SendMessage("ScrollCellContent", objectsToFill[idx]);
        }
    }
}
