/*
 * Builds scenes in code as the engine's editor would: objects made inactive, their components and
 * references set, then turned on. Each test starts from an empty scene and a new data folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its own objects in code; test parallelization is off for the assembly because
/// Host, the pools and Physics.gravity are shared between tests.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this reset runs before each test and before
    /// any derived constructor.
    /// </summary>
    protected SceneTest()
    {
        Host.Reset();
    }

    /// <summary>
    /// Deactivating first means the object is switched off while it is reparented.
    /// worldPositionStays false keeps its local values, and the requested state is applied only
    /// after it sits under its parent.
    /// </summary>
    protected static GameObject Node(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    protected static Animator Screen(string name, Transform parent) => Node(name, parent, false).AddComponent<Animator>();

    protected static Camera MainCamera()
    {
        Camera camera = Node("Main Camera").AddComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        return camera;
    }

    /// <summary>A 300 by 400 view over a grid of 100 by 100 cells, three to a row, filled on Start.</summary>
    protected static T Scroll<T>(Transform parent, string prefab, int totalCount) where T : LoopScrollRect
    {
        GameObject view = Node("Scroll", parent, false);
        ((RectTransform)view.transform).sizeDelta = new Vector2(300, 400);
        T scroll = view.AddComponent<T>();
        scroll.prefabSource = new LoopScrollPrefabSource { prefabName = prefab, poolSize = 5 };
        GridLayoutGroup grid = Node("Content", view.transform).AddComponent<GridLayoutGroup>();
        // A vertical list gets a fixed column count and a horizontal one a fixed row count, each
        // of 3.
        grid.constraint = typeof(T) == typeof(LoopVerticalScrollRect) ? GridLayoutGroup.Constraint.FixedColumnCount : GridLayoutGroup.Constraint.FixedRowCount;
        grid.constraintCount = 3;
        scroll.content = (RectTransform)grid.transform;
        view.AddComponent<SG.InitOnStart>().totalCount = totalCount;
        view.SetActive(true);
        return scroll;
    }

    /// <summary>
    /// Reads cell texts in child order, which is the order in which the list laid them out.
    /// </summary>
    protected static string[] Texts(LoopScrollRect scroll) => Enumerable.Range(0, scroll.content.childCount).Select(i => scroll.content.GetChild(i).GetComponent<Text>().text).ToArray();

    /// <summary>The main scene's game part: screens, sound, data, picker, snake, tube and one object per level.</summary>
    protected static GameController Game(int levelCount = 29, string levelsXml = null)
    {
        MainCamera();
        GameObject root = Node("Scene", null, false);
        UIController ui = Node("UI", root.transform).AddComponent<UIController>();
        ui.m_animationMenu = Screen("Menu", ui.transform);
        ui.m_mainMenu = ui.m_animationMenu.gameObject;
        ui.m_animationSelect = Screen("Picker", ui.transform);
        ui.m_selectLevel = ui.m_animationSelect.gameObject;
        ui.m_animationGameUI = Screen("Game UI", Node("Game Canvas", ui.transform, false).transform);
        ui.m_gameUI = ui.m_animationGameUI.gameObject;
        ui.m_animationGame = Screen("Game", ui.transform);
        ui.m_gameScreen = ui.m_animationGame.gameObject;
        ui.m_animationGameResults = Screen("Results", ui.transform);
        ui.m_gameResults = ui.m_animationGameResults.gameObject;

        // The level picker cell prefab, kept inactive and registered for the picker's prefab
        // source.
        ScrollIndexCallback cell = Node("LevelCell", null, false).AddComponent<ScrollIndexCallback>();
        cell.m_thisText = cell.gameObject.AddComponent<Text>();
        cell.m_thisButton = cell.gameObject.AddComponent<Button>();
        cell.m_thisImage = cell.gameObject.AddComponent<Image>();
        cell.m_lock = Node("Lock", cell.transform);
        Host.Register("LevelCell", cell.gameObject);
        ui.m_scrollController = Scroll<LoopVerticalScrollRect>(ui.m_selectLevel.transform, "LevelCell", levelCount);

        GameController game = Node("GameController", root.transform).AddComponent<GameController>();
        game.gameObject.tag = "GameController";
        game.m_uiController = ui;
        game.m_soundPlayer = Node("Sound", root.transform).AddComponent<SoundPlayer>();
        game.m_soundPlayer._sound = game.m_soundPlayer.gameObject.AddComponent<AudioSource>();
        game.m_soundPlayer.errorSound = new AudioClip();
        game.m_dataController = game.gameObject.AddComponent<DataController>();
        game.m_dataController.m_totalLevels = levelCount;
        // Uses the given XML when one is passed; otherwise it reads Resources/Levels.xml next to
        // the test binaries.
        game.m_levelsXml = new TextAsset(levelsXml ?? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Levels.xml")));
        game.m_snake = Node("Snake", root.transform, false);
        // Three segments, tagged start, untagged and end, each with a Rigidbody and a BoxCollider.
        foreach (string tag in new[] { "StartSnake", "Untagged", "EndSnake" })
        {
            GameObject segment = Node("Segment", game.m_snake.transform);
            segment.tag = tag;
            segment.AddComponent<Rigidbody>();
            segment.AddComponent<BoxCollider>();
        }
        game.m_tube = Node("Tube", root.transform);
        // This Wall is the first collider that the tube's GetComponentsInChildren returns in the
        // tests.
        Node("Wall", game.m_tube.transform).AddComponent<BoxCollider>();
        game.m_levels = Enumerable.Range(1, levelCount).Select(id => Node("Level " + id, root.transform, false).AddComponent<LevelStatus>()).ToArray();
        // Ids are 1-based, so m_levels[i] has id i + 1; Add relies on this when it indexes with id
        // - 1.
        for (int i = 0; i < levelCount; i++)
        {
            game.m_levels[i].m_levelID = i + 1;
        }
        root.SetActive(true);
        return game;
    }
}
