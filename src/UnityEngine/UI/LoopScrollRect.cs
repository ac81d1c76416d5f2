/*
 * Base of the looping scroll lists. Only the cells that cover the view exist: they stand in
 * content in item order, one grid row at a time (one item without a grid), taken from
 * prefabSource's pool and filled by dataSource. Each LateUpdate compares the view's bounds with
 * the content's, and the subclass's UpdateItems adds rows at an edge that the content no longer
 * covers and returns rows to the pool that lie more than threshold beyond an edge. Sizes and
 * positions are measured along the scroll axis through GetDimension and GetVector.
 */
namespace UnityEngine.UI
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    public abstract class LoopScrollRect : MonoBehaviour, IDragHandler
    {
        public LoopScrollPrefabSource prefabSource;
        public LoopScrollDataSource dataSource = LoopScrollSendIndexSource.Instance;
        /// <summary>
        /// The number of items; -1 means the list has no end.
        /// </summary>
        public int totalCount = -1;
        public float threshold = 100;
        public RectTransform content;

        protected GridLayoutGroup m_GridLayout;
        protected int directionSign;
        protected float contentSpacing;
        /// <summary>
        /// The index of the first shown item, and one past the last.
        /// </summary>
        protected int itemTypeStart;
        protected int itemTypeEnd;

        protected abstract float GetSize(RectTransform item);
        protected abstract float GetDimension(Vector2 vector);
        protected abstract Vector2 GetVector(float value);
        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        private int ItemsPerRow
        {
            get { return m_GridLayout != null ? m_GridLayout.constraintCount : 1; }
        }

        protected virtual void Awake()
        {
            m_GridLayout = content.GetComponent<GridLayoutGroup>();
            if (m_GridLayout != null)
            {
                contentSpacing = Mathf.Abs(GetDimension(m_GridLayout.spacing));
            }
        }

        public void RefillCells()
        {
            while (content.childCount > 0)
            {
                prefabSource.ReturnObject(content.GetChild(0));
            }
            itemTypeStart = itemTypeEnd = 0;
            content.anchoredPosition = Vector2.zero;
            // Rows are added until they cover the view's length or the items run out.
            float viewSize = Mathf.Abs(GetDimension(((RectTransform)transform).sizeDelta));
            float filled = 0;
            float size = NewItemAtEnd();
            while (size > 0)
            {
                filled += size;
                size = filled < viewSize ? NewItemAtEnd() : 0;
            }
        }

        public void RefreshCells()
        {
            for (int i = 0; i < content.childCount; i++)
            {
                dataSource.ProvideData(content.GetChild(i), itemTypeStart + i);
            }
        }

        protected float NewItemAtStart()
        {
            if (itemTypeStart == 0)
            {
                return 0;
            }
            float size = 0;
            for (int i = 0; i < ItemsPerRow; i++)
            {
                itemTypeStart--;
                RectTransform item = NewItem(itemTypeStart);
                item.SetAsFirstSibling();
                size = GetSize(item);
            }
            // The content moves back by the new row, so the cells already shown stay in place.
            content.anchoredPosition += GetVector(size);
            return size;
        }

        protected float NewItemAtEnd()
        {
            float size = 0;
            for (int i = 0; i < ItemsPerRow && (totalCount < 0 || itemTypeEnd < totalCount); i++)
            {
                size = GetSize(NewItem(itemTypeEnd));
                itemTypeEnd++;
            }
            return size;
        }

        protected float DeleteItemAtStart()
        {
            // The last shown row stays, so the list never empties and the first shown item begins
            // a row; a whole row always lies before it.
            if (itemTypeEnd - itemTypeStart <= ItemsPerRow)
            {
                return 0;
            }
            float size = GetSize((RectTransform)content.GetChild(0));
            for (int i = 0; i < ItemsPerRow; i++)
            {
                prefabSource.ReturnObject(content.GetChild(0));
                itemTypeStart++;
            }
            content.anchoredPosition -= GetVector(size);
            return size;
        }

        protected float DeleteItemAtEnd()
        {
            int count = itemTypeEnd - itemTypeStart;
            if (count == 0)
            {
                return 0;
            }
            float size = GetSize((RectTransform)content.GetChild(content.childCount - 1));
            // itemTypeStart begins a row, so the last row holds what is left after the full rows.
            for (int i = (count - 1) / ItemsPerRow * ItemsPerRow; i < count; i++)
            {
                prefabSource.ReturnObject(content.GetChild(content.childCount - 1));
                itemTypeEnd--;
            }
            return size;
        }

        private RectTransform NewItem(int index)
        {
            RectTransform item = (RectTransform)prefabSource.GetObject().transform;
            item.SetParent(content, false);
            dataSource.ProvideData(item, index);
            return item;
        }

        protected virtual void LateUpdate()
        {
            // The view spans its size down and right from its top-left corner; the content spans
            // its rows along the axis from its own corner at anchoredPosition.
            Vector2 viewSize = ((RectTransform)transform).sizeDelta;
            Bounds viewBounds = new Bounds(Vector3.zero, Vector3.zero);
            viewBounds.Encapsulate(new Vector3(viewSize.x, -viewSize.y, 0));
            float length = 0;
            for (int i = 0; i < content.childCount; i += ItemsPerRow)
            {
                length += GetSize((RectTransform)content.GetChild(i));
            }
            // As the engine's scroll view, the list stops at its ends: once its last row is shown
            // the content moves no further than to line that row up with the view's far edge, and
            // once its first row is shown no further than to line it up with the near edge.
            float position = GetDimension(content.anchoredPosition);
            float clamped = position;
            if (totalCount >= 0 && itemTypeEnd == totalCount)
            {
                clamped = Mathf.Min(clamped, length - Mathf.Abs(GetDimension(viewSize)));
            }
            if (itemTypeStart == 0)
            {
                clamped = Mathf.Max(clamped, 0);
            }
            content.anchoredPosition += GetVector(clamped - position);
            Bounds contentBounds = new Bounds(content.anchoredPosition, Vector3.zero);
            contentBounds.Encapsulate(content.anchoredPosition + GetVector(-length));
            UpdateItems(viewBounds, contentBounds);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            // Only the part of the pointer's move along the axis moves the content.
            content.anchoredPosition += GetVector(GetDimension(eventData.delta));
        }
    }
}
