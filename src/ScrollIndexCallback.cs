/*
 * Fills one pooled level-picker cell when the scroll list sends ScrollCellIndex with a zero-based
 * index. It shows the one-based level number. Based on the saved level data, it either wires the
 * button to start that level or shows the lock and blocks input.
 */
using UnityEngine;
using UnityEngine.UI;

using SG;

public class ScrollIndexCallback : MonoBehaviour {

    public Text m_thisText;
    public Button m_thisButton;
    public Image m_thisImage;
    public GameObject m_lock;
    private GameController _gameController;
    private int _index;

    void ScrollCellIndex(int idx)
    {
        _index = idx + 1;
        _gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        // Cells are reused for different indices, so old listeners must be removed, or a tap would
        // also start the level the cell showed before.
        m_thisButton.onClick.RemoveAllListeners();
        m_thisText.text = _index.ToString();

        // idx stays zero-based to index the data array, while _index is the level number that is
        // shown and started: idx 0 is level 1.
        if (_gameController.m_dataController._jsonData.Levels[idx].isUnlocked)
        {
            m_lock.SetActive(false);
            m_thisImage.raycastTarget = true;
            m_thisButton.interactable = true;
            m_thisButton.onClick.AddListener(() => {
                // The lambda reads the _index field at tap time, not when it was added. Each
                // refill sets the field again for this cell.
                _gameController.OnGameStart(_index);
            });
        }
        else
        {
            m_lock.SetActive(true);
            m_thisImage.raycastTarget = false;
            m_thisButton.interactable = false;
        }
    }
}
