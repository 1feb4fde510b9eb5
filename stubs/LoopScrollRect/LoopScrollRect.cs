// Stand-in for the LoopScrollRect fork (UnityEngine.UI.LoopScrollRect): a pooled list along one axis, filled through LoopScrollManager's callbacks.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Model: cells [itemTypeStart, itemTypeEnd) lie end to end in content, each GetSize long (its
    // sizeDelta along the axis plus spacing, DefaultCellSize when that is 0). The view is this
    // object's sizeDelta along the axis. The scroll offset is how far content has moved towards
    // later cells (content.anchoredPosition along the axis, sign per direction).
    public abstract class LoopScrollRect : ScrollRect
    {
        public RectTransform content;
        public int totalCount;
        const float DefaultCellSize = 100f;
        public LoopScrollManager.LoopScrollCallBack m_callBack;
        public LoopScrollManager.DespawnCallBack m_despawnCallBack;
        public LoopScrollManager.SpawnCallBack m_spawnCallBack;
        public LoopScrollManager.MoveDirCallback m_moveCallback;

        protected int directionSign = 0;
        protected float threshold = 0f;
        protected int itemTypeStart = 0;
        protected int itemTypeEnd = 0;
        readonly List<RectTransform> cells = new List<RectTransform>();
        bool filled;

        protected abstract float GetSize(RectTransform item);
        protected abstract float GetDimension(Vector2 vector);
        protected abstract Vector2 GetVector(float value);
        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        protected float contentSpacing
        {
            get
            {
                HorizontalOrVerticalLayoutGroup group = content != null ? content.GetComponent<HorizontalOrVerticalLayoutGroup>() : null;
                return group != null ? group.spacing : 0f;
            }
        }

        bool Horizontal { get { return GetVector(1f).x != 0f; } }
        // +1 when later cells lie towards +x (horizontal), -1 towards -y (vertical).
        float AxisSign { get { return -GetDimension(GetVector(1f)); } }

        float ViewSize
        {
            get
            {
                Vector2 size = ((RectTransform)transform).sizeDelta;
                return Horizontal ? size.x : size.y;
            }
        }

        float ContentSize
        {
            get
            {
                float total = 0f;
                foreach (RectTransform cell in cells)
                {
                    total += CellSize(cell);
                }
                return total;
            }
        }

        float Scroll
        {
            get { return -AxisSign * GetDimension(content.anchoredPosition); }
            set
            {
                Vector2 position = content.anchoredPosition;
                if (Horizontal)
                {
                    position.x = -AxisSign * value;
                }
                else
                {
                    position.y = -AxisSign * value;
                }
                content.anchoredPosition = position;
            }
        }

        float CellSize(RectTransform cell)
        {
            float size = GetSize(cell);
            // A cell whose measured size is 0 or less counts as DefaultCellSize (100) here; the
            // library uses the measured size as it is.
            return size > 0f ? size : DefaultCellSize;
        }

        public void ClearCells()
        {
            DespawnAll();
            itemTypeStart = itemTypeEnd = 0;
            filled = false;
            if (content != null)
            {
                Scroll = 0f;
            }
        }

        // Fills the view again with cell `offset` at its start edge.
        public void RefillCells(int offset = 0)
        {
            DespawnAll();
            itemTypeStart = itemTypeEnd = Mathf.Clamp(offset, 0, Mathf.Max(0, totalCount - 1));
            Scroll = 0f;
            filled = true;
            Settle();
        }

        // Fills the present cells again through m_callBack (cells past totalCount are dropped).
        public void RefreshData()
        {
            while (cells.Count > 0 && itemTypeEnd > totalCount)
            {
                DeleteItemAtEnd();
            }
            for (int i = 0; i < cells.Count; i++)
            {
                if (m_callBack != null)
                {
                    m_callBack(cells[i].gameObject, itemTypeStart + i);
                }
            }
            if (filled)
            {
                Settle();
            }
        }

        // For the start program and tests (the user's drag): moves content by pixels towards later
        // cells (negative: earlier ones), adds/removes cells at the ends, stops at the list's ends.
        public void ScrollBy(float pixels)
        {
            if (content == null || pixels == 0f)
            {
                return;
            }
            Scroll = Scroll + pixels;
            filled = true;
            Settle();
            if (m_moveCallback != null)
            {
                m_moveCallback(Horizontal ? (pixels > 0f ? MoveDirection.Left : MoveDirection.Right) : (pixels > 0f ? MoveDirection.Up : MoveDirection.Down));
            }
        }

        protected virtual void LateUpdate()
        {
            // Each frame this only settles the cells against the list's ends. There is no drag,
            // inertia or elastic bounce, which the library's LateUpdate handles.
            if (filled && content != null)
            {
                Settle();
            }
        }

        protected float NewItemAtStart()
        {
            if (itemTypeStart <= 0)
            {
                return 0f;
            }
            RectTransform cell = Spawn(itemTypeStart - 1);
            if (cell == null)
            {
                return 0f;
            }
            itemTypeStart--;
            cell.SetAsFirstSibling();
            cells.Insert(0, cell);
            float size = CellSize(cell);
            content.anchoredPosition += GetVector(size);
            Layout();
            return size;
        }

        protected float NewItemAtEnd()
        {
            if (itemTypeEnd >= totalCount)
            {
                return 0f;
            }
            RectTransform cell = Spawn(itemTypeEnd);
            if (cell == null)
            {
                return 0f;
            }
            itemTypeEnd++;
            cell.SetAsLastSibling();
            cells.Add(cell);
            Layout();
            return CellSize(cell);
        }

        protected float DeleteItemAtStart()
        {
            if (cells.Count <= 1)
            {
                return 0f;
            }
            RectTransform cell = cells[0];
            float size = CellSize(cell);
            cells.RemoveAt(0);
            Despawn(cell, itemTypeStart);
            itemTypeStart++;
            content.anchoredPosition -= GetVector(size);
            Layout();
            return size;
        }

        protected float DeleteItemAtEnd()
        {
            if (cells.Count <= 1)
            {
                return 0f;
            }
            RectTransform cell = cells[cells.Count - 1];
            float size = CellSize(cell);
            cells.RemoveAt(cells.Count - 1);
            itemTypeEnd--;
            Despawn(cell, itemTypeEnd);
            Layout();
            return size;
        }

        RectTransform Spawn(int index)
        {
            GameObject item = m_spawnCallBack != null ? m_spawnCallBack() : null;
            if (item == null)
            {
                return null;
            }
            item.transform.SetParent(content, false);
            if (m_callBack != null)
            {
                m_callBack(item, index);
            }
            return item.GetComponent<RectTransform>();
        }

        void Despawn(RectTransform cell, int index)
        {
            if (cell == null)
            {
                return;
            }
            if (m_despawnCallBack != null)
            {
                m_despawnCallBack(cell, index);
            }
            else
            {
                Destroy(cell.gameObject);
            }
        }

        void DespawnAll()
        {
            for (int i = cells.Count - 1; i >= 0; i--)
            {
                Despawn(cells[i], itemTypeStart + i);
            }
            cells.Clear();
        }

        // Lets the subclass add/remove cells until the view is covered, keeping content within the
        // list's ends (as a clamped ScrollRect would), then places the cells.
        void Settle()
        {
            for (int pass = 0; pass < 4; pass++)
            {
                UpdateAll();
                float scroll = Scroll;
                if (itemTypeEnd >= totalCount && scroll > ContentSize - ViewSize)
                {
                    scroll = ContentSize - ViewSize;
                }
                if (itemTypeStart <= 0 && scroll < 0f)
                {
                    scroll = 0f;
                }
                if (scroll == Scroll)
                {
                    return;
                }
                Scroll = scroll;
            }
            UpdateAll();
        }

        void UpdateAll()
        {
            cells.RemoveAll(cell => cell == null);
            for (int i = 0; i < 10000; i++)
            {
                Layout();
                float scroll = Scroll, view = ViewSize, length = ContentSize;
                if (!UpdateItems(AxisBounds(0f, view), AxisBounds(-scroll, -scroll + length)))
                {
                    break;
                }
            }
            Layout();
        }

        // Bounds along the axis for a stretch [from, to] measured towards later cells.
        Bounds AxisBounds(float from, float to)
        {
            float a = AxisSign * from, b = AxisSign * to;
            float center = (a + b) * 0.5f, size = Mathf.Abs(b - a);
            return Horizontal
                ? new Bounds(new Vector3(center, 0f, 0f), new Vector3(size, 0f, 0f))
                : new Bounds(new Vector3(0f, center, 0f), new Vector3(0f, size, 0f));
        }

        // Cells end to end from content's start edge; content's size follows them.
        void Layout()
        {
            // Cells are placed here directly from their sizes, without padding or child alignment;
            // the library leaves placement to the content's layout group.
            float at = 0f;
            foreach (RectTransform cell in cells)
            {
                cell.anchoredPosition = GetVector(-at);
                at += CellSize(cell);
            }
            Vector2 size = content.sizeDelta;
            if (Horizontal)
            {
                size.x = at;
            }
            else
            {
                size.y = at;
            }
            content.sizeDelta = size;
        }
    }
}
