/*
 * Levels 12 to 29 and their twists, and Rotate and LockAxis.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTwistTests : SceneTest
{
    /// <summary>
    /// Gravity every level is expected to restore when it ends or when its closing trigger fires;
    /// the tests compare Physics.gravity against it.
    /// </summary>
    static readonly Vector3 Down = new Vector3(0, -12.81f, 0);

    /// <summary>
    /// Attaches T to the level object for a 1-based id, so id 12 lands on m_levels[11]. GetField
    /// without binding flags finds only a public field named m_gameController, and the
    /// null-conditional call skips types that have none.
    /// </summary>
    static T Add<T>(GameController game, int id) where T : Component
    {
        T s = game.m_levels[id - 1].gameObject.AddComponent<T>();
        typeof(T).GetField("m_gameController")?.SetValue(s, game);
        return s;
    }

    /// <summary>
    /// Reports whether the game's cloned snake object is active, which is how the tests see that a
    /// level showed the player's snake.
    /// </summary>
    static bool Shown(GameController game) => game._clonedSnake.gameObject.activeSelf;

    /// <summary>
    /// The world position is set after parenting, so x and y are scene coordinates whatever the
    /// parent's position.
    /// </summary>
    static GameObject At(Component parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject o = Node("Item", parent.transform, active);
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// Gives an inactive object for fields that a level is expected to switch on.
    /// </summary>
    static GameObject Hidden(Component parent) => At(parent, 0, 0, false);

    static Rigidbody Body(Component parent, float y = 0) => At(parent, 0, y).AddComponent<Rigidbody>();

    /// <summary>
    /// Builds trigger T on a new object and points its public field "level" at the level. GetField
    /// is not null-checked here, so a T without that public field throws. It then fires
    /// OnTriggerEnter with a collider on a second object carrying the given tag and returns the
    /// gravity left behind, so callers can assert on it directly.
    /// </summary>
    static Vector3 Hit<T>(MonoBehaviour level, string tag = "StartSnake") where T : MonoBehaviour
    {
        T trigger = At(level).AddComponent<T>();
        typeof(T).GetField("level").SetValue(trigger, level);
        GameObject other = At(level);
        other.tag = tag;
        trigger.SendMessage("OnTriggerEnter", other.AddComponent<BoxCollider>());
        return Physics.gravity;
    }

    /// <summary>
    /// Zeroing gravity first means the check can pass only if switching the level off sets gravity
    /// back; a value left over from earlier steps cannot satisfy it.
    /// </summary>
    static void Off(Component level)
    {
        Physics.gravity = Vector3.zero;
        level.gameObject.SetActive(false);
        Assert.Equal(Down, Physics.gravity);
    }

    [Fact]
    public void Levels12To21AndRotateAndLockAxisRun()
    {
        var game = Game();
        var s = Add<Level12Canasta>(game, 12);
        s.m_fakeSnake = Hidden(s);
        s._spawnTime = s._offset = 0.5f;
        // Equal bounds leave the random pick no range, so the position asserted after the run is a
        // fixed value.
        s._randMin = s._randMax = 2;
        s.m_speed = 90;
        s.m_degreesLeft = new Vector3(0, 0, 30);
        s._leftRigid = Body(s);
        s._rightRigid = Body(s);
        game.OnGameStart(12);
        Host.Run(4.1f);
        Assert.Equal((1.5f, true), (s.m_fakeSnake.transform.position.x, Shown(game)));
        Assert.Equal(Quaternion.Euler(s.m_degreesLeft), s._leftRigid.rotation);

        var sea = Add<Level13Level>(game, 13);
        // The assignment inside the initializer runs first, so all three cube slots hold the same
        // hidden stick.
        sea.m_cubes = new[] { sea.m_stick = Hidden(sea), sea.m_stick, sea.m_stick };
        sea.m_fakeSnake = Hidden(sea);
        sea.m_totalFakes = sea.m_totalObs = 2;
        sea.m_gravity = Vector3.up;
        var trigger = At(sea).AddComponent<Level13Trigger>();
        // The trigger and the level share one water object, so the trigger's effect is visible
        // through sea.m_water.
        trigger.m_water = sea.m_water = Hidden(sea);
        var force = Body(sea).gameObject.AddComponent<Level13Force>();
        force.m_speed = 50;
        force.m_force = Vector3.right;
        game.OnGameStart(13);
        Host.Run(1.3f);
        // Five children are created under the level above, so a count of 9 means the level spawned
        // four more during the run. The clone's x must be nonzero and within 2.8125 of the centre
        // on either side.
        Assert.Equal((Vector3.up, 9, 65f, true), (Physics.gravity, sea.transform.childCount, force.GetComponent<Rigidbody>().velocity.x, Math.Abs(game._clonedSnake.position.x) is > 0 and <= 2.8125f));
        // Sending the start snake's own collider imitates the snake reaching the trigger; the
        // water should hide and gravity return to Down.
        trigger.SendMessage("OnTriggerEnter", game._startSnake.GetComponent<Collider>());
        Assert.Equal((false, Down), (sea.m_water.activeSelf, Physics.gravity));
        Off(sea);

        var claw = Add<Level18Level>(game, 18);
        claw._topRight = new Vector3(2.8125f, 5, 10);
        var pincer = Body(claw).gameObject.AddComponent<Level18Pinza>();
        pincer.m_moveSpeed = 10;
        pincer.m_pointA = At(claw, -1).transform;
        pincer.m_pointB = At(claw, 1).transform;
        game.OnGameStart(18);
        // The pincer should still sit at point A (x -1) at 0.76 seconds and have reached point B
        // (x 1) by 1.0 second in total.
        Host.Run(0.76f);
        Assert.Equal(-1, pincer.transform.position.x);
        Host.Run(0.24f);
        Assert.Equal((true, 1f, true), (Shown(game), pincer.transform.position.x, Math.Abs(game._clonedSnake.position.x) is > 0 and <= 2.8125f));

        // Level 14 reuses the LevelStatus object already at index 13 rather than adding a level
        // component.
        var level = game.m_levels[13];
        var balloon = Body(level, 4).gameObject.AddComponent<Level14Ballon>();
        balloon.m_particle = Hidden(level);
        balloon.m_loss = At(level);
        balloon.m_moveSpeed = 10;
        balloon.m_ball = Body(level, 1);
        balloon.m_force = balloon.m_radius = 5;
        game.OnGameStart(14);
        Host.Run(0.88f);
        Assert.Equal((4f, 2.8125f), (balloon.m_ball.velocity.y, balloon.transform.position.x));
        // The balloon reacts to the tag, so the ball is tagged before the collision is sent.
        balloon.m_ball.gameObject.tag = "Ball";
        balloon.SendMessage("OnCollisionEnter", new Collision(balloon.m_ball.gameObject.AddComponent<BoxCollider>()));
        Host.Step();
        // A UnityEngine.Object converts to false once destroyed, so the last item checks that the
        // balloon removed itself.
        Assert.Equal((true, false, false), (balloon.m_particle.activeSelf, balloon.m_loss.activeSelf, (bool)balloon));

        var circle = Add<Level19Circle>(game, 19);
        circle.m_speed = circle.m_randMin = circle.m_randMax = 1;
        Rigidbody[] pieces = { circle.m_left = Body(circle), circle.m_right = Body(circle) };
        Array.ForEach(pieces, p => { p.isKinematic = true; p.gameObject.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material(), new Material() }; });
        // The right piece starts a quarter turn away, and the assertion after the run expects that
        // 90 degree gap to hold while both pieces turn.
        pieces[1].rotation = Quaternion.Euler(0, 0, 90);
        game.OnGameStart(19);
        Host.Run(0.5f);
        Assert.Equal((true, 90f), (Quaternion.Angle(Quaternion.identity, pieces[0].rotation) > 0, MathF.Round(Quaternion.Angle(pieces[0].rotation, pieces[1].rotation))));
        Host.Run(1);
        // The three conditions are evaluated left to right, so every piece must have stopped being
        // kinematic and been destroyed, and its third material's alpha must not be above 0.2.
        Assert.All(pieces, p => Assert.False(p.isKinematic || p.gameObject || p.GetComponent<MeshRenderer>().materials[2].color.a > 0.2f));

        var popUps = Add<Level20Level>(game, 20);
        popUps.m_obstacle1 = Body(popUps);
        popUps.m_obstacle2 = Body(popUps);
        // The pop-up is nested three inactive levels deep, so activeInHierarchy below shows that
        // the level switched on every ancestor. Node creates a RectTransform, which makes the cast
        // on the next line valid.
        var popUp = popUps.m_levelPU = Hidden(Hidden(Hidden(popUps).transform).transform);
        popUps.m_levelPURect = (RectTransform)popUp.transform;
        popUps.m_rotateSpeed = 50;
        game.OnGameStart(20);
        // Immediately after start, exactly one of the two obstacles should be kinematic.
        Assert.NotEqual(popUps.m_obstacle1.isKinematic, popUps.m_obstacle2.isKinematic);
        Host.Run(0.7f);
        Assert.Equal((true, 3f), (popUp.activeInHierarchy, MathF.Round(popUp.transform.eulerAngles.z)));
        // Clearing _isPlaying should hide both the pop-up and its grandparent on the next frame.
        game._isPlaying = false;
        Host.Step();
        Assert.False(popUp.activeSelf || popUp.transform.parent.parent.gameObject.activeSelf);

        var blast = Add<Level21Level>(game, 21);
        blast.m_baseL = Hidden(blast);
        blast.m_baseR = Hidden(blast);
        Rigidbody[] balls = { blast.m_ballL = Body(blast, 1), blast.m_ballR = Body(blast, 1) };
        blast.m_force = blast.m_radius = 5;
        game.OnGameStart(21);
        Host.Run(0.68f);
        // A sum of 4 and a product of 0 together mean one ball received a vertical velocity of 4
        // and the other stayed at 0.
        Assert.Equal((4f, 0f), (balls.Sum(b => b.velocity.y), balls[0].velocity.y * balls[1].velocity.y));

        var rotate = Body(game.m_levels[0]).gameObject.AddComponent<Rotate>();
        rotate.m_speed = 90;
        rotate.m_degrees = new Vector3(0, 0, 45);
        var locked = Body(game.m_levels[0]);
        // The locked body starts at z 1, and the LockAxis component is expected to pull it back to
        // z 0.
        locked.position = Vector3.forward;
        locked.gameObject.AddComponent<LockAxis>();
        game.OnGameStart(1);
        rotate.SendMessage("OnCollisionEnter", new Collision(locked.gameObject.AddComponent<BoxCollider>()));
        Host.Run(0.6f);
        // Rounding to six places absorbs float noise in z. The angle check expects the rotating
        // body to have reached exactly its 45 degree target about z.
        Assert.Equal((0f, 0f), (MathF.Round(locked.position.z, 6), Quaternion.Angle(rotate.transform.rotation, Quaternion.Euler(rotate.m_degrees))));
    }

    [Fact]
    public void SelreliaLevelsTurnGravityOnTheirEvents()
    {
        var game = Game();
        var one = Add<LevelSelrelia_1>(game, 22);
        one.m_fakeSnake = Hidden(one);
        one.m_fakeSnake2 = Hidden(one);
        // All four side points share one transform at x 2, and both top points share one at y 3.
        one.m_posLeftTop = one.m_posLeftBottom = one.m_posRightTop = one.m_posRightBottom = At(one, 2).transform;
        one.m_posTopLeft = one.m_posTopRight = At(one, 0, 3).transform;
        game.OnGameStart(22);
        Host.Run(0.7f);
        // Hitting an "EndFake" collider should turn gravity sideways with the same strength as
        // Down has vertically.
        Assert.Equal((true, 12.81f), (one.m_fakeSnake.activeSelf, Math.Abs(Hit<LevelSelrelia_1Collider>(one, "EndFake").x)));
        Host.Step();
        Assert.Equal((true, 12.81f), (one.m_fakeSnake2.activeSelf, Math.Abs(Hit<LevelSelrelia_1Collider>(one, "EndFake").x)));
        Host.Step();
        // The clone's expected y of 3 is the height of the shared top point set above.
        Assert.Equal((false, true, 3f, Down), (one.m_fakeSnake2.activeSelf, Shown(game), game._clonedSnake.position.y, Physics.gravity));
        Off(one);

        var two = Add<LevelSelrelia_2>(game, 23);
        // Creates the random-position parent and gives it one inactive child.
        Hidden((two.m_randomSnakesPos = Hidden(two)).transform);
        two.m_antegravedad = 3;
        // The first collider in the tube is the single Wall that Game creates.
        var wall = game.m_tube.GetComponentsInChildren<Collider>()[0];
        game.OnGameStart(23);
        Host.Run(0.66f);
        Assert.Equal((3f, false), (Physics.gravity.y, wall.enabled));
        // Tuple elements are evaluated left to right, so wall.enabled is read after the obstacle
        // hit and should be true again.
        Assert.Equal((Down, true), (Hit<LevelSelrelia_2Collider>(two, "Obstacle"), wall.enabled));
        Off(two);

        var three = Add<LevelSelrelia_3>(game, 24);
        (three.m_wall = (three.m_rat = At(three)).AddComponent<BoxCollider>()).isTrigger = true;
        three.m_antegravedadLeft = -4;
        game.OnGameStart(24);
        // No frames run before the hit. Gravity should take its x from m_antegravedadLeft and keep
        // Down's y.
        Assert.Equal((new Vector3(-4, -12.81f, 0), false, false), (Hit<LevelSelrelia_3Collider>(three, "Obstacle"), three.m_rat.activeSelf, three.m_wall.isTrigger));
        Off(three);

        var four = Add<LevelSelrelia_4>(game, 25);
        GameObject[] shown = { four.m_fakeSnake = Hidden(four), four.m_explosion = Hidden(four), four.m_randomSnakesPos = Hidden(four) };
        // Two children under the random-position parent.
        At(shown[2].transform);
        At(shown[2].transform);
        four.m_force = 5;
        game.OnGameStart(25);
        Host.Run(0.7f);
        Assert.Equal((true, true, new Vector3(5, 5, 0)), (shown[0].activeSelf, shown[1].activeSelf, Physics.gravity));
        Assert.Equal(Down, Hit<LevelSelrelia_4Collider>(four));
        Off(four);

        var five = Add<LevelSelrelia_5>(game, 26);
        var six = Add<LevelSelrelia_6>(game, 27);
        five.m_speed = six.m_speed = 3;
        game.OnGameStart(26);
        // Select is lazy, so the four hits happen while Assert.Equal enumerates, in order. Level
        // five flips the sign of x on every hit.
        Assert.Equal(new[] { 3f, -3, 3, -3 }, Enumerable.Range(0, 4).Select(_ => Hit<LevelSelrelia_5Collider>(five).x));
        Off(five);
        game.OnGameStart(27);
        // Level six alternates like level five for three hits and then repeats 3 on the fourth.
        Assert.Equal(new[] { 3f, -3, 3, 3 }, Enumerable.Range(0, 4).Select(_ => Hit<LevelSelrelia_6Collider>(six).x));
        Off(six);

        var seven = Add<LevelSelrelia_7>(game, 28);
        var ball = Screen("Ball", seven.transform);
        seven.m_pokeballs = new[] { ball.gameObject };
        seven.m_snakes = new[] { Hidden(seven) };
        seven.m_snakesCollider = new[] { Hidden(seven) };
        seven.m_speed = 4;
        var events = At(seven).AddComponent<LevelSelrelia_7AnimEvents>();
        events.level = seven;
        game.OnGameStart(28);
        Host.Run(0.66f);
        // The animation event methods are called directly in place of playing any animation.
        events.OnStep1Finish();
        events.OnStep2Finish(0);
        Assert.Equal((true, "Play2", true, new Vector3(4, -4, 0)), (Shown(game), ball.lastTrigger, seven.m_snakesCollider[0].activeSelf, Physics.gravity));
        Assert.Equal(Down, Hit<LevelSelrelia_7Collider>(seven));
        Off(seven);

        var eight = Add<LevelSelrelia_8>(game, 29);
        eight.m_snakes = new[] { Hidden(eight), Hidden(eight) };
        eight.m_speed = 2;
        // Running the level twice checks that switching it off leaves it able to start again with
        // the same results.
        for (int replay = 0; replay < 2; replay++)
        {
            game.OnGameStart(29);
            Host.Run(0.66f);
            Assert.Equal((false, new Vector3(2, 12.81f, 0)), (Shown(game), Physics.gravity));
            // Hitting the bottom collider with "StartFake" should launch upward: x magnitude 2 and
            // y 12.81.
            var launch = Hit<LevelSelrelia_8ColliderBottom>(eight, "StartFake");
            Assert.Equal((false, true, 2f, 12.81f), (eight.m_snakes[0].activeSelf, Shown(game), Math.Abs(launch.x), launch.y));
            Assert.Equal(Down, Hit<LevelSelrelia_8Collider>(eight));
            Off(eight);
        }
    }
}
