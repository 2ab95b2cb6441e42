/*
 * Runs the menu level frame by frame and checks the background's fade, the height of the buttons
 * and what a press on the play or exit button does. Each test loads level 0 afresh through
 * Play.Level, then runs whole seconds before it presses.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Both points sit at x 480, the middle of the 960-wide screen that Play.Level sets; play is
    /// the higher of the two.
    /// </summary>
    static readonly Vector3 play = new Vector3(480, 350, 0), exit = new Vector3(480, 220, 0);

    [Fact]
    public void BackgroundFadesToHalfThenTheButtonsComeOnScreen()
    {
        Play.Level(0);
        GUITexture bg = GameObject.Find("bg").guiTexture;
        Transform buttons = GameObject.Find("buttons").transform;
        Play.Run(1);
        Assert.InRange(bg.color.a, 0.6f, 0.99f);
        Assert.Equal(1, buttons.position.y);
        Play.Run(2);
        Assert.InRange(bg.color.a, 0.49f, 0.5f);
        Assert.Equal(0, buttons.position.y);
    }

    [Fact]
    public void PlayHidesOnPressAndLoadsTheGameOnceTheBackgroundIsBack()
    {
        Play.Level(0);
        Play.Run(3);
        // Press and release are separate frames: the press hides play1, and only the release lifts
        // the buttons to y 2.
        Host.Frame(Play.frame, play, true, false);
        Assert.Equal(0, GameObject.Find("play1").guiTexture.color.a);
        Assert.Equal(0, GameObject.Find("buttons").transform.position.y);
        Host.Frame(Play.frame, play, false, false);
        Assert.Equal(2, GameObject.Find("buttons").transform.position.y);
        Play.Run(3);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Play.Until(() => Application.loadedLevel == 1, 1));
    }

    [Fact]
    public void ExitHidesAndQuits()
    {
        Play.Level(0);
        Play.Run(3);
        Host.Frame(Play.frame, exit, true, false);
        Assert.Equal(0, GameObject.Find("exit1").guiTexture.color.a);
        Assert.True(Host.quit);
    }

}
