/*
 * The app's start, its screens, sound and links, and HighlightNearestFace.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using ProBuilder2.Common;
using UnityEngine;
using Xunit;

public class AppTests : SceneTest
{
    [Fact]
    public void MainMenuOpensOneSecondAfterStart()
    {
        // The test expects start-up to have run inside Game() already: the Facebook SDK is
        // initialised and the frame rate capped at 60 before any frame is stepped.
        GameController game = Game();
        UIController ui = game.m_uiController;
        Assert.True(FB.IsInitialized);
        Assert.Equal(60, Application.targetFrameRate);
        // The menu must still be hidden at 0.98 s and shown one step later, which pins its opening
        // to the step that crosses one second.
        Host.Run(0.98f);
        Assert.False(ui.m_mainMenu.activeSelf);
        Host.Step();
        Assert.True(ui.m_mainMenu.activeSelf);
        Assert.Equal("Entry", ui.m_animationMenu.lastTrigger);
    }

    [Fact]
    public void ScreensAndPausePopUpOpenAndClose()
    {
        UIController ui = Game().m_uiController;
        PopUpController popUps = ui.gameObject.AddComponent<PopUpController>();
        // The pause screen sits under a pop-up root made inactive, so the activeInHierarchy check
        // below passes only if PUPause switches that root on too.
        popUps.m_popUps = Node("Pop-ups", null, false);
        popUps.m_animationPause = Screen("Pause", popUps.m_popUps.transform);
        popUps.m_pause = popUps.m_animationPause.gameObject;
        // Each row pairs an opener with the object it must show and the animator it must trigger;
        // UIGame appears twice because one call drives both the game UI and the game screen.
        var screens = new (Action<bool> open, GameObject shown, Animator animator)[]
        {
            (ui.UIMainMenu, ui.m_mainMenu, ui.m_animationMenu),
            (ui.UISelecLevel, ui.m_selectLevel, ui.m_animationSelect),
            (ui.UIGame, ui.m_gameUI, ui.m_animationGameUI),
            (ui.UIGame, ui.m_gameScreen, ui.m_animationGame),
            (ui.UIGameResult, ui.m_gameResults, ui.m_animationGameResults),
            (popUps.PUPause, popUps.m_pause, popUps.m_animationPause),
        };
        foreach (var screen in screens)
        {
            screen.open(true);
            Assert.True(screen.shown.activeInHierarchy);
            Assert.Equal("Entry", screen.animator.lastTrigger);
            // Closing fires only the Exit trigger: the object must stay active, so hiding is not
            // immediate.
            screen.open(false);
            Assert.Equal("Exit", screen.animator.lastTrigger);
            Assert.True(screen.shown.activeInHierarchy);
        }
    }

    [Fact]
    public void SoundButtonFlipsSoundAndTheChoiceLastsAndClipsPlay()
    {
        SoundPlayer sound = Node("Sound").AddComponent<SoundPlayer>();
        Assert.Equal(1, AudioListener.volume);
        // Clicking mutes; a SoundPlayer added after the volume is reset to 1 mutes again, so the
        // choice is stored and applied by a newly added player.
        sound.OnSoundButtonClick();
        Assert.Equal(0, AudioListener.volume);
        AudioListener.volume = 1;
        Node("Sound again").AddComponent<SoundPlayer>();
        Assert.Equal(0, AudioListener.volume);
        sound.OnSoundButtonClick();
        Assert.Equal(1, AudioListener.volume);

        // PlayWin is checked against a hand-made AudioSource: it must load nextLevelSound into
        // that source and start it.
        sound._sound = sound.gameObject.AddComponent<AudioSource>();
        sound.nextLevelSound = new AudioClip();
        sound.PlayWin();
        Assert.Same(sound.nextLevelSound, sound._sound.clip);
        Assert.True(sound._sound.isPlaying);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        GameObject buttons = Node("Buttons");
        // Opened addresses are read from console output, one per line; the old writer is put back
        // in finally so a throwing click cannot leave later tests writing into this buffer.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            buttons.AddComponent<OnRateClick>().OnRateButtonClick();
            buttons.AddComponent<OnMoreGamesClick>().OnMoreGamesButtonClick();
            buttons.AddComponent<OpenUrl>().Open("https://example.com/help");
        }
        finally
        {
            Console.SetOut(console);
        }
        string[] opened = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(3, opened.Length);
        // The rate link must be a store app page and the more-games link a store developer page,
        // while OpenUrl passes its address through unchanged.
        Assert.Contains("store/apps/details", opened[0]);
        Assert.Contains("store/apps/developer", opened[1]);
        Assert.EndsWith("https://example.com/help", opened[2]);
    }

    [Fact]
    public void HighlightNearestFaceTurnsTheNearestFaceBlueAndTheLastOneWhite()
    {
        MainCamera();
        HighlightNearestFace mover = Node("Mover").AddComponent<HighlightNearestFace>();
        Host.Step();
        // The plane comes from HighlightNearestFace's private target field, which the first step
        // has set.
        pb_Object plane = (pb_Object)typeof(HighlightNearestFace).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mover);
        pb_Face first = plane.faces.Single(f => f.color.Equals(Color.blue));
        // Steps until the first highlighted face loses its blue, at most 1000 frames; each frame
        // exactly one face must be blue and the mover must stand inside it, taking distinct
        // indices 0 and 2 as opposite corners of that face in x and z.
        for (int frame = 0; frame < 1000 && first.color.Equals(Color.blue); frame++)
        {
            Host.Step();
            pb_Face nearest = plane.faces.Single(f => f.color.Equals(Color.blue));
            Vector3 corner = plane.transform.TransformPoint(plane.vertices[nearest.distinctIndices[0]]);
            Vector3 opposite = plane.transform.TransformPoint(plane.vertices[nearest.distinctIndices[2]]);
            Vector3 position = mover.transform.position;
            Assert.InRange(position.x, Math.Min(corner.x, opposite.x), Math.Max(corner.x, opposite.x));
            Assert.InRange(position.z, Math.Min(corner.z, opposite.z), Math.Max(corner.z, opposite.z));
        }
        // Once the highlight has moved on, the face it left must be white again.
        Assert.Equal(Color.white, first.color);
    }
}
