/*
 * The looping lists and their cell pool, with a probe cell that shows what it is sent.
 */
using System.Linq;
using SG;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Writes whatever a cell is sent into its Text, so Texts can read the visible order, and counts
/// how many times the cell was returned to the pool.
/// </summary>
public class CellProbe : MonoBehaviour
{
    public Text m_text;
    public int m_returns;

    /// <summary>
    /// Nothing here calls these private methods. The tests expect them to run anyway, so their
    /// names and parameter types must not change.
    /// </summary>
    void ScrollCellIndex(int idx) { m_text.text = idx.ToString(); }
    void ScrollCellContent(object value) { m_text.text = value.ToString(); }
    void ScrollCellReturn() { m_returns++; }
}

public class PickerTests : SceneTest
{
    readonly GameObject _prefab;

    /// <summary>
    /// The base constructor has already reset Host, so the prefab is registered again for every
    /// test. It is kept inactive, like the other prefabs.
    /// </summary>
    public PickerTests()
    {
        CellProbe cell = Node("Cell", null, false).AddComponent<CellProbe>();
        cell.m_text = cell.gameObject.AddComponent<Text>();
        _prefab = cell.gameObject;
        Host.Register("Cell", _prefab);
    }

    /// <summary>
    /// Range(3, 15) gives the strings "3" through "17".
    /// </summary>
    static string[] Range(int start, int count) => Enumerable.Range(start, count).Select(i => i.ToString()).ToArray();

    /// <summary>
    /// Sends a single drag of the given delta, then advances one frame so the list can add and
    /// remove cells.
    /// </summary>
    static void Drag(LoopScrollRect scroll, float x, float y)
    {
        scroll.OnDrag(new PointerEventData { delta = new Vector2(x, y) });
        Host.Step();
    }

    [Fact]
    public void VerticalGridFillsTheViewFromZeroAndStopsAtTotalCount()
    {
        LoopVerticalScrollRect full = Scroll<LoopVerticalScrollRect>(null, "Cell", 29);
        LoopVerticalScrollRect shortList = Scroll<LoopVerticalScrollRect>(null, "Cell", 7);
        Host.Step();
        Drag(full, 0, -100);
        // A 400-high view of 100-high rows shows 4 rows of 3, which is 12 cells. Dragging down at
        // the top reveals nothing before index 0.
        Assert.Equal(Range(0, 12), Texts(full));
        // A list of 7 stops at its total count instead of filling the view.
        Assert.Equal(Range(0, 7), Texts(shortList));
    }

    [Fact]
    public void DraggingSendsTheTopRowToTheBottomAndBack()
    {
        // With a count of -1, indexes are expected to keep increasing without an end.
        LoopVerticalScrollRect scroll = Scroll<LoopVerticalScrollRect>(null, "Cell", -1);
        Host.Step();
        Transform[] topRow = { scroll.content.GetChild(0), scroll.content.GetChild(1), scroll.content.GetChild(2) };
        // After a 150 upward drag, 15 cells (5 rows) remain, starting at 3 because the first row
        // of 0 to 2 has been removed.
        Drag(scroll, 0, 150);
        Assert.Equal(Range(3, 15), Texts(scroll));
        Assert.All(topRow, cell => Assert.Equal(1, cell.GetComponent<CellProbe>().m_returns));
        Drag(scroll, 0, 100);
        scroll.RefreshCells();
        Assert.Equal(Range(6, 15), Texts(scroll));
        // The three original top-row cells should now be children 12 to 14; sorting them by text
        // makes the comparison independent of their order within that row.
        Assert.Equal(topRow.OrderBy(c => c.GetComponent<Text>().text), Enumerable.Range(12, 3).Select(scroll.content.GetChild));
        Drag(scroll, 0, -250);
        Assert.Equal(Range(0, 15), Texts(scroll));
        // Dragging back past the start should clamp the content at y 0.
        Assert.Equal(0, scroll.content.anchoredPosition.y);
    }

    [Fact]
    public void HorizontalListAddsAndTrimsAtBothEnds()
    {
        LoopHorizontalScrollRect scroll = Scroll<LoopHorizontalScrollRect>(null, "Cell", 14);
        Host.Step();
        // A 300-wide view holds 3 columns of 3 rows, which is cells 0 to 8.
        Assert.Equal(Range(0, 9), Texts(scroll));
        Drag(scroll, -150, 0);
        Assert.Equal(Range(3, 11), Texts(scroll));
        Drag(scroll, 150, 0);
        Assert.Equal(Range(0, 12), Texts(scroll));
        Drag(scroll, -1000, 0);
        Host.Step();
        // After the long drag toward the end, cells 6 to 13 remain, ending at the last index of
        // 14.
        Assert.Equal(Range(6, 8), Texts(scroll));
        Drag(scroll, 1000, 0);
        Host.Step();
        Assert.Equal(Range(0, 9), Texts(scroll));
    }

    [Fact]
    public void ArraySourceSendsEachCellItsElement()
    {
        LoopVerticalScrollRect scroll = Scroll<LoopVerticalScrollRect>(null, "Cell", 4);
        scroll.dataSource = new LoopScrollArraySource<string>(new[] { "red", "green", "blue", "white" });
        Host.Step();
        Assert.Equal(new[] { "red", "green", "blue", "white" }, Texts(scroll));
    }

    [Fact]
    public void PoolReusesCellsAndGrowsByItsInflationType()
    {
        LoopScrollPrefabSource source = new LoopScrollPrefabSource { prefabName = "Cell", poolSize = 2 };
        // Three gets from a pool of size 2 should still give three distinct, active objects.
        GameObject[] cells = { source.GetObject(), source.GetObject(), source.GetObject() };
        Assert.Equal(4, ResourceManager.Instance.transform.childCount);
        Assert.Equal(3, cells.Distinct().Count());
        Assert.All(cells, cell => Assert.True(cell.activeSelf));
        source.ReturnObject(cells[2].transform);
        Assert.False(cells[2].activeSelf);
        Assert.Equal(1, cells[2].GetComponent<CellProbe>().m_returns);
        // The object returned most recently should be the next one handed out.
        Assert.Same(cells[2], source.GetObject());

        // The same prefab is registered under a second name so a separate pool can be checked.
        Host.Register("Cell copy", _prefab);
        ResourceManager.Instance.InitPool("Cell copy", 2, PoolInflationType.INCREMENT);
        for (int i = 0; i < 3; i++)
        {
            ResourceManager.Instance.GetObjectFromPool("Cell copy", false);
        }
        // Three gets from the new pool should add three objects under the manager.
        Assert.Equal(4 + 3, ResourceManager.Instance.transform.childCount);
    }
}
