/*
 * Checks the player's car in the game level: how its speed builds and falls off the road, steering
 * by mouse and by touch, the best distance on screen, what bumps and collisions with car_02 or a
 * cop copy do to speed, exp and gold, and where the camera sits. Most tests start on Play.Quiet's
 * road, set a speed, place a car by hand beside the player and read the outcome after one frame.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests
{
    [Fact]
    public void SpeedGrowsToMaxThenSlowlyAndDropsOffTheRoad()
    {
        GameObject player = Play.Quiet();
        controller drive = player.GetComponent<controller>();
        // Run(1) is 50 frames of 0.02 s; the loop stops half a frame early, so float drift adds no
        // 51st.
        Play.Run(1);
        Assert.InRange(drive.speed, 1.9f, 2.1f);
        Play.Run(6);
        Assert.InRange(drive.speed, 10.2f, 10.6f);
        Play.Run(19);
        Assert.InRange(drive.speed, 14.85f, 14.95f);
        Assert.True(player.transform.position.z > 250);
        // x 3 puts him off the road, and five seconds there must bring the speed down from about
        // 14.9 to 3.25–3.4.
        player.transform.position = new Vector3(3, 0, player.transform.position.z);
        Play.Run(5);
        Assert.InRange(drive.speed, 3.25f, 3.4f);
    }

    [Fact]
    public void MouseButtonsSteerAndTheSkinTurnsBackWhenLetGo()
    {
        GameObject player = Play.Quiet();
        controller drive = player.GetComponent<controller>();
        Play.Run(1);
        drive.speed = 12;
        // button0 alone steers left on PC: half a second at speed 12 must move him past x −0.5 and
        // turn the skin to about 260–265 degrees, against the 270 it settles back to once let go.
        Play.Run(0.5f, true);
        Assert.True(player.transform.position.x < -0.5f);
        Assert.InRange(drive.skin.transform.eulerAngles.y, 259.9f, 265);
        Assert.True(drive.speed < 12);
        Play.Run(3);
        Assert.InRange(drive.skin.transform.eulerAngles.y, 269.3f, 270.7f);
        float x = player.transform.position.x;
        Play.Run(0.5f, false, true);
        Assert.True(player.transform.position.x > x + 0.5f);
        Assert.InRange(drive.skin.transform.eulerAngles.y, 275, 280.1f);
    }

    [Fact]
    public void TouchesSteerLightTheirButtonAndTheExitButtonLoadsTheMenu()
    {
        GameObject player = Play.Quiet(1);
        GUITexture left = GameObject.Find("left_bt").guiTexture, right = GameObject.Find("right_bt").guiTexture;
        Play.Run(1);
        // With android set, a held button0 is a touch at the mouse point: x 240 is the left
        // quarter, 720 the right, and the touched side's button lights to 0.3 while the other
        // stays at 0.1.
        Play.Run(0.5f, true, false, new Vector3(240, 320, 0));
        Assert.True(player.transform.position.x < -0.1f);
        Assert.Equal(0.3f, left.color.a);
        Assert.Equal(0.1f, right.color.a);
        Play.Run(0.5f, true, false, new Vector3(720, 320, 0));
        Assert.Equal(0.1f, left.color.a);
        Assert.Equal(0.3f, right.color.a);
        Play.Run(0.5f);
        Assert.Equal(0.1f, right.color.a);
        // A touch at (900, 600) hits the exit button; Host.Frame returns true because the menu
        // loaded at the end of that same frame.
        Assert.True(Host.Frame(Play.frame, new Vector3(900, 600, 0), true, false));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void BestDistanceShowsAtStart()
    {
        // PlayerPrefs keep values for the life of the process, so this is set before the level
        // loads.
        PlayerPrefs.SetInt("maxs", 123);
        Play.Level(1);
        Play.Run(Play.frame);
        Assert.Equal("BEST: 123 m", GameObject.Find("maxspeed").guiText.text);
    }

    [Fact]
    public void ACarJustAheadBrakesHardAndOnlyTheFirstFastBumpGivesExp()
    {
        GameObject player = Play.Quiet();
        controller drive = player.GetComponent<controller>();
        police_status status = player.GetComponent<police_status>();
        Play.Run(1);
        drive.speed = 12;
        // 1.8 ahead is a hard brake: from 12 one frame must leave 10.70–10.71 and give 4 exp, and
        // the second frame must add none.
        GameObject.Find("car_02").transform.position = player.transform.position + new Vector3(0, 0, 1.8f);
        Play.Run(Play.frame);
        Assert.InRange(drive.speed, 10.70f, 10.71f);
        Assert.Equal(4, status.exp);
        Assert.Single(Array.FindAll(Object.FindObjectsOfType<ParticleEmitter>(), e => e.gameObject.name == "hit1" && e.emit));
        Play.Run(Play.frame);
        Assert.Equal(4, status.exp);
    }

    [Fact]
    public void ACarAheadSlowsHimACopLess()
    {
        GameObject player = Play.Quiet();
        controller drive = player.GetComponent<controller>();
        Play.Run(1);
        drive.speed = 12;
        GameObject.Find("car_02").transform.position = player.transform.position + new Vector3(0, 0, 1.9f);
        Play.Run(Play.frame);
        // Expected 12.005 − 50 × 0.02 = 11.005 for car_02 1.9 ahead, and 12.005 − 7 × 0.02 =
        // 11.865 for a cop copy at the same gap.
        Assert.InRange(drive.speed, 12.005f - 50 * Play.frame - 0.001f, 12.005f - 50 * Play.frame + 0.001f);
        GameObject.Find("car_02").transform.position = new Vector3(50, 0, 0);
        drive.speed = 12;
        Object.Instantiate(player.GetComponent<police_status>().cop1, player.transform.position + new Vector3(0, 0, 1.9f), Quaternion.identity);
        Play.Run(Play.frame);
        Assert.InRange(drive.speed, 12.005f - 7 * Play.frame - 0.001f, 12.005f - 7 * Play.frame + 0.001f);
    }

    [Fact]
    public void ACollisionPutsHit2OnHimCutsATenthAndPaysACopTwice()
    {
        GameObject player = Play.Quiet();
        controller drive = player.GetComponent<controller>();
        police_status status = player.GetComponent<police_status>();
        Play.Run(1);
        drive.speed = drive.max_speed = 10;
        // Half a unit to the side the boxes meet; with speed and max_speed at 10, one frame must
        // leave 9.004–9.005, a tenth off.
        GameObject.Find("car_02").transform.position = player.transform.position + new Vector3(0.5f, 0, 0);
        Play.Run(Play.frame);
        Assert.InRange(drive.speed, 9.004f, 9.005f);
        Assert.Equal(1, status.exp);
        Assert.InRange(status.gold, 50, 119);
        Assert.Single(Array.FindAll(Object.FindObjectsOfType<ParticleEmitter>(), e => e.gameObject.name == "hit2" && e.emit && e.transform.parent == player.transform));
        int gold = status.gold;
        Object.Instantiate(status.cop1, player.transform.position + new Vector3(-0.5f, 0, 0), Quaternion.identity);
        Play.Run(Play.frame);
        Assert.Equal(3, status.exp);
        // A cop copy on the other side pays double: exp goes from 1 to 3 and gold gains 100–238,
        // twice the car's 50–119.
        Assert.InRange(status.gold - gold, 100, 238);
    }

    [Fact]
    public void TheCameraBacksOffRisesWithSpeedAndLooksAtThePlayer()
    {
        GameObject player = Play.Quiet();
        controller drive = player.GetComponent<controller>();
        Transform camera = Camera.main.transform;
        Play.Run(2);
        Assert.InRange(camera.localPosition.x, 5.9f, 6.1f);
        Assert.InRange(camera.localPosition.y, 4.6f, 4.8f);
        Play.Run(20);
        Assert.InRange(camera.localPosition.x, 10, 10.1f);
        Assert.InRange(camera.localPosition.y, 10.9f + drive.speed / 2.3f, 12.1f + drive.speed / 2.3f);
        // The dot product of the camera's forward with the direction to the player, divided by the
        // distance, is 1 only when it looks straight at him; 0.9999–1.0001 allows for float error.
        Vector3 look = camera.TransformDirection(Vector3.forward), to = player.transform.position - camera.position;
        float along = look.x * to.x + look.y * to.y + look.z * to.z;
        Assert.InRange(along / Vector3.Distance(player.transform.position, camera.position), 0.9999f, 1.0001f);
    }
}
