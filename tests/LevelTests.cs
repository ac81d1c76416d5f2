/*
 * Levels 1 to 10: each level's scripts on its level object, the level started with OnGameStart.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    /// <summary>
    /// Bounds for the x of dropped snakes in level 10, centred on x = 10 where that test puts the
    /// main camera.
    /// </summary>
    const float Left = 7.1875f, Right = 12.8125f;
    readonly GameController game;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own game.
    /// </summary>
    public LevelTests()
    {
        game = Game();
    }

    /// <summary>
    /// A contact as if from the snake's first part, sent to level scripts through SendMessage.
    /// </summary>
    Collision Hit => new Collision(game._startSnake.GetComponent<Collider>());

    /// <summary>
    /// Adds a T on a new node named after T under the level object for a 1-based id; for example
    /// Add&lt;Animator&gt;(1) hangs under m_levels[0].
    /// </summary>
    T Add<T>(int id) where T : Component => Node(typeof(T).Name, game.m_levels[id - 1].transform).AddComponent<T>();

    /// <summary>
    /// Like Add, but the node gets a Rigidbody first, for scripts that move a body.
    /// </summary>
    T Body<T>(int id) where T : Component => Add<Rigidbody>(id).gameObject.AddComponent<T>();

    /// <summary>
    /// A waypoint for the level 4 bird: a BoxCollider node under level 4, placed at world (x, 0,
    /// 0).
    /// </summary>
    Transform Point(float x)
    {
        Transform point = Add<BoxCollider>(4).transform;
        point.position = Vector3.right * x;
        return point;
    }

    // Adds the state unless the trace ends with it.
    static string Trace(string trace, object state) => trace.EndsWith(" " + state) ? trace : trace + " " + state;

    /// <summary>
    /// The angle in degrees between a transform's rotation and the given Euler angles; 0 means the
    /// target was reached exactly.
    /// </summary>
    static float Off(Transform t, Vector3 euler) => Quaternion.Angle(t.rotation, Quaternion.Euler(euler));

    // The level's set-up, 0.66 s in, makes done true.
    static void AfterStart(Func<bool> done)
    {
        Host.Run(0.64f);
        Assert.False(done());
        Host.Step();
        Assert.True(done());
    }

    [Fact]
    public void Level01ShowsTheTutorialAndHoldsTheSnakeHead()
    {
        Level01Controller level = Add<Level01Controller>(1);
        level.m_gameController = game;
        level.m_tutorial = Node("Tutorial", level.transform, false);
        // Starting level 1 shows the tutorial and fires the hand's Idle trigger at once, while the
        // head gets its joint only after set-up.
        level.m_hand = Add<Animator>(1);
        game.OnGameStart(1);
        Assert.True(level.m_tutorial.activeSelf);
        Assert.Equal("Idle", level.m_hand.lastTrigger);
        Transform head = game._startSnake;
        AfterStart(() => head.GetComponent<CharacterJoint>());
        // Switching to level 2 must hide the tutorial and remove the joint from the old head.
        game.OnGameStart(2);
        Host.Step();
        Assert.False(level.m_tutorial.activeSelf);
        Assert.Null(head.GetComponent<CharacterJoint>());
    }

    [Fact]
    public void Level02SwapsInTheLargeSnakeAndSticksMoveOrStay()
    {
        Level02Level level = Add<Level02Level>(2);
        level.m_gameController = game;
        level.m_largeSnake = Node("Large", level.transform, false);
        Level02Sticks[] sticks;
        // Eight stick bodies, each told to move to (0, 3, 0) at speed 50.
        foreach (Level02Sticks stick in sticks = Enumerable.Range(0, 8).Select(i => Body<Level02Sticks>(2)).ToArray())
        {
            stick.m_moveSpeed = 50;
            stick.m_movePos = new Vector3(0, 3, 0);
        }
        game.OnGameStart(2);
        // After set-up level 2 shows its large snake and hides the cloned one.
        AfterStart(() => level.m_largeSnake.activeSelf && !game._clonedSnake.gameObject.activeSelf);
        UnityEngine.Random.InitState(1);
        Array.ForEach(sticks, s => s.SendMessage("OnCollisionEnter", Hit));
        Host.Run(0.1f);
        // After 0.1 s each stick has either reached its target or not moved at all, and with seed
        // 1 both outcomes occur.
        int moved = sticks.Count(s => s.transform.position.Equals(s.m_movePos));
        Assert.Equal(8, moved + sticks.Count(s => s.transform.position.Equals(Vector3.zero)));
        Assert.InRange(moved, 1, 7);
    }

    [Fact]
    public void Level04BirdCarriesTheSnakeAlongItsPoints()
    {
        Level04Bird bird = Body<Level04Bird>(4);
        bird.m_gameController = game;
        foreach (Level04Wings wings in bird.m_wingsController = new[] { Body<Level04Wings>(4), Body<Level04Wings>(4) })
        {
            wings.m_restTime = 0.1f;
            wings.m_speed = 1500;
            wings.m_degrees = new Vector3(30, 0, 0);
        }
        bird.m_moveSpeed = 100;
        bird.m_rotSpeed = 4500;
        bird.m_degrees = new Vector3(0, 0, 90);
        // Waypoints at x = 1, 41 and 40; the bird must start on A, and the head's joint must
        // connect to the bird's body.
        Transform[] points = { bird.m_pointA = Point(1), bird.m_pointB = Point(41), bird.m_pointC = Point(40) };
        bird.randMin = 1;
        bird.randMax = 1.5f;
        game.OnGameStart(4);
        Transform head = game._startSnake;
        AfterStart(() => head.GetComponent<CharacterJoint>());
        Assert.Same(bird.GetComponent<Rigidbody>(), head.GetComponent<CharacterJoint>().connectedBody);
        string path = "", flaps = "";
        // For 49 frames records the point the bird sits on ('-' between points) with its z angle,
        // and the second wing's x angle rounded modulo 360 so 360 reads as 0; Trace keeps only
        // changes.
        for (int i = 0; i < 49; i++)
        {
            int at = Array.FindIndex(points, p => Vector3.Distance(p.position, bird.transform.position) == 0);
            path = Trace(path, "-ABC"[at + 1] + bird.transform.eulerAngles.z.ToString("0"));
            flaps = Trace(flaps, Math.Round(bird.m_wingsController[1].transform.eulerAngles.x) % 360);
            Host.Step();
        }
        // The bird turns to 90 while at A, flies, arrives at B, turns back to 0 there, then ends
        // on C.
        Assert.Equal(" A0 A90 -90 B90 B0 C0", path);
        // The wing swings between 30 and 330, that is -30, passing 0 each time.
        Assert.Equal(" 30 0 330 0 330 0 30 0 30", flaps);
        Assert.True(head.GetComponent<CharacterJoint>());
        // The joint lasts through the flight and is gone 0.54 s later.
        Host.Run(0.54f);
        Assert.False(head.GetComponent<CharacterJoint>());
        // A restarted level 4 whose object is then switched off must also drop the joint.
        game.OnGameStart(4);
        Host.Run(0.7f);
        game.m_levels[3].gameObject.SetActive(false);
        Host.Step();
        Assert.False(game._startSnake.GetComponent<CharacterJoint>());
    }

    [Fact]
    public void Level05ShowsTheSnakeFromAnEggAndTheEggsCircleAndOpen()
    {
        Level05Master master = Body<Level05Master>(5);
        MonoBehaviour[] eggs = { master, master.m_leftEgg = Body<Level05Slave>(5), master.m_rightEgg = Body<Level05Slave>(5) };
        master.m_gameController = game;
        master.m_startTime = 0.1f;
        // Min and max time are equal, so that draw is fixed and the seeds below decide the rest.
        master.m_minTime = master.m_maxTime = 0.6f;
        master.m_randNext = 0.1f;
        // The master and both slave eggs share these fields, so they are set through dynamic; each
        // egg's two halves are bodies reached through attachedRigidbody.
        foreach (dynamic egg in eggs)
        {
            egg.m_left = Body<BoxCollider>(5).attachedRigidbody;
            egg.m_right = Body<BoxCollider>(5).attachedRigidbody;
            egg.m_circleSpeed = 3;
            egg.m_speed = 4500;
            egg.m_degreesLeft = new Vector3(0, 0, 90);
            egg.m_degreesRight = new Vector3(0, 0, -90);
        }
        string shown = "";
        // For three seeds, counts the frames after 0.66 s until the cloned snake shows; 0 means it
        // already shows.
        foreach (int seed in new[] { 1, 5, 0 })
        {
            UnityEngine.Random.InitState(seed);
            game.OnGameStart(5);
            Host.Run(0.66f);
            int frames = 0;
            for (; frames < 50 && !game._clonedSnake.gameObject.activeSelf; frames++)
            {
                Host.Step();
            }
            shown += " " + frames;
            Host.Run(1);
        }
        // Seeds 1, 5 and 0 give 0, 10 and 15 frames.
        Assert.Equal(" 0 10 15", shown);
        foreach (dynamic egg in eggs)
        {
            // After all runs each egg must sit 1.8 from (0, 3, 0), with both halves at their open
            // angles.
            Assert.Equal(1.8f, Vector3.Distance(egg.transform.position, new Vector3(0, 3, 0)), 4);
            Assert.Equal(0, Off(egg.m_left.transform, egg.m_degreesLeft) + Off(egg.m_right.transform, egg.m_degreesRight));
        }
    }

    [Fact]
    public void Level06MovesUpCirclesAndTurnsOverAfterAHit()
    {
        Level06Controller level = Body<Level06Controller>(6);
        level.m_startTime = 0.1f;
        level.m_topColl = Node("Top", level.transform, false);
        level.m_moveSpeed = 50;
        level.m_movePos = new Vector3(0, 2, 0);
        level.m_circleSpeed = 3;
        level.m_minTime = 1;
        level.m_maxTime = 2;
        level.m_rotSpeed = 4500;
        game.OnGameStart(6);
        // The hit comes before any frame; the level then rises to (0, 2, 0), circles it and turns
        // over.
        level.SendMessage("OnCollisionEnter", Hit);
        Vector3[] path = new Vector3[80];
        for (int i = 0; i < 80; i++)
        {
            Host.Step();
            path[i] = level.transform.position;
        }
        // From the first frame at the target on, every position lies 1.5 from it and 50 distinct
        // positions follow, so it keeps circling.
        int reached = Array.IndexOf(path, level.m_movePos);
        Assert.All(path.Skip(reached + 1), p => Assert.Equal(1.5f, Vector3.Distance(p, level.m_movePos), 4));
        Assert.Equal(50, path.Skip(reached + 1).Distinct().Count());
        // It must end turned over, 180 degrees about z.
        Assert.Equal(0, Off(level.transform, new Vector3(0, 0, 180)));
    }

    [Fact]
    public void Level07TurnsClockwiseAndSwingsItsStickOnAHit()
    {
        Level07Rot wheel = Body<Level07Rot>(7);
        wheel.m_isClockwise = true;
        wheel.m_speed = 1;
        Level07Sticks stick = Body<Level07Sticks>(7);
        stick.m_reactionTime = 0.1f;
        stick.m_swingSpeed = stick.m_backSpeed = 450;
        stick.m_swingRot = new Vector3(0, 0, 45);
        game.OnGameStart(7);
        stick.SendMessage("OnCollisionEnter", Hit);
        bool swung = false;
        for (int i = 0; i < 60; i++)
        {
            Host.Step();
            // Notes whether the stick ever reached its 45-degree swing during the 60 frames.
            swung |= Off(stick.transform, stick.m_swingRot) == 0;
        }
        // The clockwise wheel ends at 280.8 degrees about z, and the stick is back at rest.
        Assert.Equal(280.8f, wheel.transform.eulerAngles.z, 2);
        Assert.True(swung);
        Assert.Equal(0, Off(stick.transform, Vector3.zero));
    }

    [Fact]
    public void Level8TubePushesTouchingBodiesItsWay()
    {
        Level8Tube tube = Add<Level8Tube>(8);
        tube.m_speed = 50;
        game.OnGameStart(8);
        Rigidbody body = game._startSnake.GetComponent<Rigidbody>();
        // A left-pushing tube leaves the body's x velocity at -1; a right push then brings it back
        // to 0, so the two directions mirror each other.
        tube.SendMessage("OnCollisionStay", Hit);
        Assert.Equal(-1, body.velocity.x, 4);
        tube.m_isRight = true;
        tube.SendMessage("OnCollisionStay", Hit);
        Assert.Equal(0, body.velocity.x, 4);
    }

    [Fact]
    public void Level10DropsFakesAndTheSnakeAndSmokesFakes()
    {
        GameObject level = game.m_levels[9].gameObject;
        Level10Level spawner = Add<Level10Level>(10);
        spawner.m_gameController = game;
        spawner.m_randMinSnek = 0.2f;
        spawner.m_randMaxSnek = 0.4f;
        spawner.m_spawnTime = 0.5f;
        spawner.m_fakeSnake = Node("Fake", null, false);
        // The fake is a root with a Body child whose Head child carries the only collider, tagged
        // StartFake, so a spawned collider's grandparent is that fake's root.
        Node("Head", Node("Body", spawner.m_fakeSnake.transform).transform).AddComponent<BoxCollider>().gameObject.tag = "StartFake";
        Level10Trigger trigger = Add<Level10Trigger>(10);
        trigger.m_minDelay = 0.1f;
        trigger.m_maxDelay = 0.14f;
        trigger.m_smoke = Node("Smoke", null, false);
        trigger.m_smoke.AddComponent<SpriteRenderer>();
        trigger.m_smoke.AddComponent<Level10Fade>().m_fadeInternval = 0.1f;
        Camera.main.transform.position = Vector3.right * 10;
        game.OnGameStart(10);
        Transform snake = game._clonedSnake;
        // After set-up the cloned snake is hidden and the level holds one BoxCollider; 0.5 s later
        // the snake shows and there are two, all within Left and Right.
        AfterStart(() => !snake.gameObject.activeSelf && level.GetComponentsInChildren<BoxCollider>().Length == 1);
        Assert.InRange(snake.position.x, Left, Right);
        Host.Run(0.5f);
        Assert.True(snake.gameObject.activeSelf);
        BoxCollider[] spawned = level.GetComponentsInChildren<BoxCollider>();
        Assert.Equal(2, spawned.Length);
        Assert.All(spawned, c => Assert.InRange(c.transform.position.x, Left, Right));
        // The real snake's collider is sent first and must make no smoke; only the fake's entry
        // does, so exactly one Level10Fade appears.
        trigger.SendMessage("OnTriggerEnter", game._startSnake.GetComponent<Collider>());
        trigger.SendMessage("OnTriggerEnter", spawned[0]);
        Host.Run(0.16f);
        // Within 0.16 s, just past the 0.14 s maximum delay, the fake's root is destroyed and
        // smoke placed where its head was.
        Assert.False(spawned[0].transform.parent.parent.gameObject);
        Level10Fade smoke = Assert.Single(level.GetComponentsInChildren<Level10Fade>());
        Assert.Equal(spawned[0].transform.position, smoke.transform.position);
        Host.Run(0.1f);
        // The smoke is at alpha 0.8 after 0.1 s and destroyed within another 0.9 s.
        Assert.Equal(0.8f, smoke.GetComponent<SpriteRenderer>().color.a, 4);
        Host.Run(0.9f);
        Assert.False(smoke.gameObject);
    }
}
