/*
 * The start: a console host that does the engine's part for the game's scripts. It builds the
 * main scene in code, as the editor would have saved it, with blank placeholders for the art,
 * then reads one command a line: a button's name taps that button, "level N" taps picker cell N,
 * "drag D" drags the picker up by D, "wait S" runs S seconds. After each command it runs a frame
 * and prints what shows: the open screens, the picker's cells, the level being played, the sound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SG;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Maps each command word to the button that Wire made under that name. A one-word command taps
    /// the button found here, and the help line lists these keys.
    /// </summary>
    static readonly Dictionary<string, Button> _buttons = new Dictionary<string, Button>();
    /// <summary>
    /// Print lists a screen as open while its animator's last trigger is "Entry".
    /// </summary>
    static readonly Dictionary<string, Animator> _screens = new Dictionary<string, Animator>();
    static GameController _game;
    static LoopVerticalScrollRect _picker;

    static void Main()
    {
        // This is set first, so the save file and PlayerPrefs land in a "save" folder beside the
        // program before any component reads the path.
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
        GameObject scene = new GameObject("Main");
        // The root stays inactive while Build sets every component's fields, and is switched on
        // only once all of them are set.
        scene.SetActive(false);
        Build(scene.transform);
        scene.SetActive(true);
        Print();
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Console.WriteLine("> " + line);
            // Empty entries are dropped, so extra spaces don't change the word count. A blank line
            // gives no words and reaches the help branch.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float number = 0;
            // A two-word command whose number fails to parse, such as "wait x", matches no branch
            // and prints the help line.
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out number))
            {
                Host.Run(number);
            }
            else if (words.Length == 2 && words[0] == "drag" && float.TryParse(words[1], out number))
            {
                // Only the y of the delta counts, and a positive D moves the content up, toward
                // later levels. At the next frame, LateUpdate pulls it back within the list's
                // ends.
                _picker.OnDrag(new PointerEventData { delta = new Vector2(0, number) });
            }
            else if (words.Length == 2 && words[0] == "level")
            {
                // The cell is found by its shown text with an exact string match, so only a cell
                // currently in the content can be tapped.
                Transform cell = Cells().FirstOrDefault(c => c.GetComponent<Text>().text == words[1]);
                if (cell == null) Console.WriteLine("cell " + words[1] + " is not shown");
                else cell.GetComponent<Button>().OnPointerClick(new PointerEventData());
            }
            else if (words.Length == 1 && _buttons.ContainsKey(words[0]))
            {
                _buttons[words[0]].OnPointerClick(new PointerEventData());
            }
            else
            {
                Console.WriteLine("commands: wait S, drag D, level N, " + string.Join(", ", _buttons.Keys));
            }
            // Every line, even an unknown one, is followed by one frame and a print, so the
            // click's effects appear before the output.
            Host.Step();
            Print();
        }
    }

    /// <summary>
    /// These are the content's children in sibling order, which LoopScrollRect keeps in item order.
    /// </summary>
    static IEnumerable<Transform> Cells() => Enumerable.Range(0, _picker.content.childCount).Select(_picker.content.GetChild);

    static void Print()
    {
        Console.WriteLine("screens: " + string.Join(", ", _screens.Where(s => s.Value.lastTrigger == "Entry").Select(s => s.Key)));
        if (_screens["picker"].lastTrigger == "Entry")
        {
            Console.WriteLine("cells: " + string.Join(" ", Cells().Select(c => c.GetComponent<Text>().text + (c.GetComponent<Button>().interactable ? "" : "(locked)"))));
        }
        // The first active level object. OnGameStart leaves on only the one whose id matches the
        // level it starts.
        LevelStatus level = _game.m_levels.FirstOrDefault(l => l.gameObject.activeSelf);
        Console.WriteLine("playing: " + (_game._isPlaying && level != null ? "level " + level.m_levelID : "nothing"));
        // The sound counts as on only when the volume is exactly 1.
        Console.WriteLine("sound: " + (AudioListener.volume == 1 ? "on" : "off"));
    }

    static GameObject Node(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // Passing false keeps the new object's local values instead of its world position.
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(Transform parent, string name, bool active = true) where T : Component => Node(parent, name, active).AddComponent<T>();

    static void Wire(Transform parent, string name, params UnityAction[] calls)
    {
        _buttons[name] = Add<Button>(parent, name);
        // The listeners run in the order given. For "play", the menu is hidden, then the picker is
        // shown, then the click sound plays.
        Array.ForEach(calls, _buttons[name].onClick.AddListener);
    }

    static Animator Screen(Transform parent, string name)
    {
        // Each screen starts inactive, and showing it is left to UIController.
        return _screens[name] = Add<Animator>(parent, name, false);
    }

    static void Build(Transform scene)
    {
        // The tag is what lets Camera.main find this camera.
        new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" }.transform.SetParent(scene, false);

        SoundPlayer sound = Add<SoundPlayer>(scene, "Sound");
        sound._sound = sound.gameObject.AddComponent<AudioSource>();
        sound.buttonClick = new AudioClip();
        sound.errorSound = new AudioClip();
        sound.nextLevelSound = new AudioClip();

        UIController ui = Add<UIController>(scene, "UI");
        PopUpController popUps = ui.gameObject.AddComponent<PopUpController>();
        OnRateClick rate = ui.gameObject.AddComponent<OnRateClick>();
        OnMoreGamesClick moreGames = ui.gameObject.AddComponent<OnMoreGamesClick>();
        ui.m_animationMenu = Screen(ui.transform, "menu");
        ui.m_mainMenu = ui.m_animationMenu.gameObject;
        ui.m_animationSelect = Screen(ui.transform, "picker");
        ui.m_selectLevel = ui.m_animationSelect.gameObject;
        // The game screen sits under a "Game Canvas" node that is itself inactive.
        ui.m_animationGameUI = Screen(Node(ui.transform, "Game Canvas", false).transform, "game");
        ui.m_gameUI = ui.m_animationGameUI.gameObject;
        ui.m_animationGame = Screen(ui.transform, "game world");
        ui.m_gameScreen = ui.m_animationGame.gameObject;
        ui.m_animationGameResults = Screen(ui.transform, "results");
        ui.m_gameResults = ui.m_animationGameResults.gameObject;
        popUps.m_popUps = Node(ui.transform, "Pop-ups", false);
        popUps.m_animationPause = Screen(popUps.m_popUps.transform, "pause");
        popUps.m_pause = popUps.m_animationPause.gameObject;

        Wire(ui.m_mainMenu.transform, "play", () => ui.UIMainMenu(false), () => ui.UISelecLevel(true), sound.PlayButtonClick);
        Wire(ui.m_mainMenu.transform, "sound", sound.OnSoundButtonClick);
        Wire(ui.m_mainMenu.transform, "rate", rate.OnRateButtonClick);
        Wire(ui.m_mainMenu.transform, "more", moreGames.OnMoreGamesButtonClick);
        Wire(ui.m_selectLevel.transform, "back", () => ui.UISelecLevel(false), () => ui.UIMainMenu(true));
        Wire(ui.m_gameUI.transform, "pause", () => popUps.PUPause(true));
        Wire(popUps.m_pause.transform, "resume", () => popUps.PUPause(false));
        // The steps run in order: close the pause pop-up, leave the game, show the menu.
        Wire(popUps.m_pause.transform, "home", () => popUps.PUPause(false), () => ui.UIGame(false), () => ui.UIMainMenu(true));

        // The picker: a 300 by 400 view over a three-column grid of 100 by 100 cells.
        _picker = ui.m_scrollController = Add<LoopVerticalScrollRect>(ui.m_selectLevel.transform, "Levels");
        ((RectTransform)_picker.transform).sizeDelta = new Vector2(300, 400);
        // The name must match the Host.Register call below, because Resources.Load looks assets up
        // in that registry.
        _picker.prefabSource = new LoopScrollPrefabSource { prefabName = "LevelCell" };
        _picker.content = Add<GridLayoutGroup>(_picker.transform, "Content").GetComponent<RectTransform>();
        _picker.content.GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        // LoopVerticalScrollRect.Awake logs an error for any constraint other than fixed columns.
        // ItemsPerRow reads this 3, so cells come and go three at a time.
        _picker.content.GetComponent<GridLayoutGroup>().constraintCount = 3;
        // 29 must stay equal to m_totalLevels and the number of level objects. With it, the last
        // row holds 2 cells: DeleteItemAtEnd starts at (29 - 1) / 3 * 3 = 27 and removes items 27
        // and 28.
        _picker.gameObject.AddComponent<InitOnStart>().totalCount = 29;

        // The template has no parent and starts inactive, so it stays out of the scene.
        ScrollIndexCallback cell = Add<ScrollIndexCallback>(null, "LevelCell", false);
        cell.m_thisText = cell.gameObject.AddComponent<Text>();
        cell.m_thisButton = cell.gameObject.AddComponent<Button>();
        cell.m_thisImage = cell.gameObject.AddComponent<Image>();
        cell.m_lock = Add<Image>(cell.transform, "Lock").gameObject;
        Host.Register("LevelCell", cell.gameObject);

        _game = Add<GameController>(scene, "GameController");
        _game.gameObject.tag = "GameController";
        _game.m_uiController = ui;
        _game.m_soundPlayer = sound;
        _game.m_dataController = _game.gameObject.AddComponent<DataController>();
        _game.m_dataController.m_totalLevels = 29;
        _game.m_levelsXml = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Levels.xml")));
        _game.m_snake = Node(scene, "Snake", false);
        // Order matters here: OnGameStart takes child 0 of the clone as the start segment, so
        // "StartSnake" must come first.
        foreach (string segment in new[] { "StartSnake", "Untagged", "EndSnake" })
        {
            // Each segment has a collider, and OnGameStart sets that collider's bounce and
            // friction from the level settings.
            GameObject part = new GameObject("Segment", typeof(Rigidbody), typeof(BoxCollider)) { tag = segment };
            part.transform.SetParent(_game.m_snake.transform, false);
        }
        _game.m_tube = Add<BoxCollider>(scene, "Tube").gameObject;
        _game.m_levels = Enumerable.Range(1, 29).Select(id => Add<LevelStatus>(scene, "Level " + id, false)).ToArray();
        // Substring(6) skips the six characters of "Level ", so "Level 12" gives id 12. The id
        // depends on this name format.
        Array.ForEach(_game.m_levels, l => l.m_levelID = int.Parse(l.gameObject.name.Substring(6)));
    }
}
