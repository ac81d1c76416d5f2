/*
 * Starting levels from the picker, losing, and the saved progress.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    /// <summary>
    /// Id 2 is listed before Id 1, so tapping cell 1 below proves settings are looked up by Id, not
    /// by place in the list.
    /// </summary>
    const string TwoLevels = "<Levels>"
        + "<Level><Id>2</Id><Pos>0,0,0</Pos><Rot>0,0,0</Rot><SizeSnake>1</SizeSnake><Bounce>0</Bounce><Friction>0</Friction><SizeTub>1</SizeTub><PosTub>0,0,0</PosTub></Level>"
        + "<Level><Id>1</Id><Pos>1,6,0</Pos><Rot>0,0,90</Rot><SizeSnake>2</SizeSnake><Bounce>0.5</Bounce><Friction>0.3</Friction><SizeTub>3</SizeTub><PosTub>0,-4,1</PosTub></Level>"
        + "</Levels>";

    /// <summary>
    /// Opens the level picker and steps one frame so its cells exist, then returns the Button of
    /// the cell for a 1-based level; for example level 2 is content child 1.
    /// </summary>
    static Button Cell(GameController game, int level)
    {
        game.m_uiController.UISelecLevel(true);
        Host.Step();
        return game.m_uiController.m_scrollController.content.GetChild(level - 1).GetComponent<Button>();
    }

    [Fact]
    public void TappingAnUnlockedCellStartsThatLevelWithItsSettings()
    {
        GameController game = Game(2, TwoLevels);
        // Gravity is zeroed first, so the -12.81 expected later cannot be the default -9.81 left
        // in place.
        Physics.gravity = Vector3.zero;
        Cell(game, 1).OnPointerClick(new PointerEventData());
        Transform snake = game._clonedSnake;
        Assert.Equal(new Vector3(1, 6, 0), snake.position);
        Assert.Equal(new Vector3(0, 0, 90), snake.eulerAngles);
        Assert.Equal(Vector3.one * 2, snake.localScale);
        Assert.Same(snake.GetChild(0), game._startSnake);
        // Every collider in the cloned snake must take Bounce 0.5 as bounciness and Friction 0.3
        // as both dynamic and static friction.
        Assert.All(snake.gameObject.GetComponentsInChildren<Collider>(), c => Assert.Equal((0.5f, 0.3f, 0.3f), (c.material.bounciness, c.material.dynamicFriction, c.material.staticFriction)));
        Assert.Equal(new Vector3(0, -4, 1), game.m_tube.transform.position);
        Assert.Equal(Vector3.one * 3, game.m_tube.transform.localScale);
        // Only the started level's object is active; the other level's stays off.
        Assert.Equal(new[] { true, false }, System.Array.ConvertAll(game.m_levels, l => l.gameObject.activeSelf));
        Assert.Equal(new Vector3(0, -12.81f, 0), Physics.gravity);
        Assert.True(game._isPlaying);
        // Starting a level closes the picker with Exit and opens the game screen with Entry.
        Assert.Equal("Exit", game.m_uiController.m_animationSelect.lastTrigger);
        Assert.Equal("Entry", game.m_uiController.m_animationGame.lastTrigger);
    }

    [Fact]
    public void LockedCellShowsTheLockAndDoesNothing()
    {
        // With a fresh save only level 1 is unlocked, so cell 2 is locked: a tap leaves play
        // stopped, the lock shows, the image ignores raycasts and the label still shows the level
        // number.
        GameController game = Game();
        Button cell = Cell(game, 2);
        cell.OnPointerClick(new PointerEventData());
        Assert.False(game._isPlaying);
        Assert.True(cell.GetComponent<ScrollIndexCallback>().m_lock.activeSelf);
        Assert.False(cell.GetComponent<Image>().raycastTarget);
        Assert.Equal("2", cell.GetComponent<Text>().text);
    }

    [Fact]
    public void StartingAnotherLevelEndsTheFirst()
    {
        GameController game = Game();
        game.OnGameStart(1);
        Transform first = game._clonedSnake;
        // Starting level 3 while level 1 runs; after one step the first clone must test false as a
        // destroyed engine object, a new clone must exist and only level 3's object is active.
        game.OnGameStart(3);
        Host.Step();
        Assert.False(first);
        Assert.True(game._clonedSnake);
        Assert.False(game.m_levels[0].gameObject.activeSelf);
        Assert.True(game.m_levels[2].gameObject.activeSelf);
    }

    [Fact]
    public void BallInTheLossTriggerEndsPlayOnlyWhilePlaying()
    {
        GameController game = Game();
        // Level 14 is index 13; its loss trigger script is added by hand and linked to the game.
        GameObject trigger = game.m_levels[13].gameObject;
        trigger.AddComponent<Level14Trigger>().m_gameController = game;
        Collider ball = Node("Ball").AddComponent<Collider>();
        Collider other = Node("Other").AddComponent<Collider>();
        ball.gameObject.tag = "Ball";
        game.OnGameStart(14);
        // A collider without the Ball tag must not end play.
        trigger.SendMessage("OnTriggerEnter", other);
        Assert.True(game._isPlaying);
        // The ball ends play, plays the error clip and opens the results.
        trigger.SendMessage("OnTriggerEnter", ball);
        Assert.False(game._isPlaying);
        Assert.Same(game.m_soundPlayer.errorSound, game.m_soundPlayer._sound.clip);
        Assert.True(game.m_soundPlayer._sound.isPlaying);
        Assert.True(game.m_uiController.m_gameResults.activeSelf);
        // With the results closed play is already over, so a second ball entry must not reopen
        // them: the last trigger stays Exit.
        game.m_uiController.UIGameResult(false);
        trigger.SendMessage("OnTriggerEnter", ball);
        Assert.Equal("Exit", game.m_uiController.m_animationGameResults.lastTrigger);
    }

    [Fact]
    public void NewSaveUnlocksLevelOneAndAnEditedSaveIsReadBack()
    {
        GameController game = Game();
        // The save file sits under persistentDataPath and must already exist once Game() returns.
        string path = Path.Combine(Application.persistentDataPath, Utilidades.dataFileName);
        LevelsData saved = JsonUtility.FromJson<LevelsData>(File.ReadAllText(path));
        // A new save lists 29 levels in order from Id 1, with level 1 the only unlocked one.
        Assert.Equal(29, saved.Levels.Length);
        Assert.Equal(new[] { 1, 2 }, new[] { saved.Levels[0].levelId, saved.Levels[1].levelId });
        Assert.Equal(new[] { true, false }, new[] { saved.Levels[0].isUnlocked, saved.Levels[1].isUnlocked });
        Assert.Single(saved.Levels, l => l.isUnlocked);
        Assert.False(Cell(game, 2).interactable);

        // Unlocks level 2 in the file, then has a new DataController read it back.
        saved.Levels[1].isUnlocked = true;
        File.WriteAllText(path, JsonUtility.ToJson(saved));
        // The data node starts inactive and is switched on only after the game points at the new
        // controller, so whatever it does on activation runs with that link set.
        GameObject data = Node("Data", null, false);
        game.m_dataController = data.AddComponent<DataController>();
        data.SetActive(true);
        // The picker rebuilt afterwards must show cell 2 as tappable and without its lock.
        Assert.True(Cell(game, 2).interactable);
        Assert.False(Cell(game, 2).GetComponent<ScrollIndexCallback>().m_lock.activeSelf);
    }
}
