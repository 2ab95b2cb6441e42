/*
 * Checks the police side of the game level: the distance text, the wanted level and its stars by
 * exp, cops sent from behind, the barricade and spikes that come down 45 ahead and hold back
 * traffic, how a cop chases, steers and busts, and how damage, smoke and wrecks pay. Tests place
 * cops and car_02 by hand and run frames through Play until a state is reached or the seconds run
 * out.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PoliceTests
{
    [Fact]
    public void GoldShowsTheDistance()
    {
        GameObject player = Play.Quiet();
        Play.Run(3);
        // Distance shows as the floored z times 4: z 30.6 gives "120 m".
        Assert.Equal(Mathf.Floor(player.transform.position.z) * 4 + " m", GameObject.Find("gold").guiText.text);
    }

    [Fact]
    public void LevelOneLightsStarOneAndSendsTwoCopsFromBehind()
    {
        GameObject player = Play.Level(1);
        // Two frames, t at 0 and 0.02, before star1 and the cops are read.
        Play.Run(2 * Play.frame);
        Assert.Equal(0.5f, GameObject.Find("star1").guiTexture.color.a);
        controller_cop[] cops = Object.FindObjectsOfType<controller_cop>();
        Assert.Equal(2, cops.Length);
        foreach (controller_cop cop in cops)
        {
            // Each cop must start 15.8 to 25 behind the player, at x between −2.05 and 1.05.
            Assert.InRange(cop.transform.position.z - player.transform.position.z, -25.01f, -15.8f);
            Assert.InRange(cop.transform.position.x, -2.05f, 1.05f);
        }
    }

    [Fact]
    public void WantedLevelTwoOver70AndThreeOver200()
    {
        GameObject player = Play.Level(1);
        police_status status = player.GetComponent<police_status>();
        Play.Run(Play.frame);
        // 70 is not over the line: the level stays 1, and only 71 raises it to 2, with star2 at
        // 0.5 and two cops of each number.
        status.exp = 70;
        Play.Run(Play.frame);
        Assert.Equal(1, status.level);
        status.exp = 71;
        Play.Run(2 * Play.frame);
        Assert.Equal(2, status.level);
        Assert.Equal(0.5f, GameObject.Find("star2").guiTexture.color.a);
        controller_cop[] cops = Object.FindObjectsOfType<controller_cop>();
        Assert.Equal(2, Array.FindAll(cops, c => c.cop_number == 1).Length);
        Assert.Equal(2, Array.FindAll(cops, c => c.cop_number == 2).Length);
        // Over 200 gives level 3 within one frame.
        status.exp = 201;
        Play.Run(Play.frame);
        Assert.Equal(3, status.level);
    }

    [Fact]
    public void BarricadeStandsAheadStopsTrafficAndGoesOnceThePlayerIsPast()
    {
        GameObject player = Play.Quiet();
        police_status status = player.GetComponent<police_status>();
        car_resp traffic = player.GetComponent<car_resp>();
        Play.Run(Play.frame);
        // Play.Set looks the field up by name; a name the script lacks gives a null field, and
        // SetValue then throws.
        Play.Set(status, "shipic", 1000f);
        Transform barricade = GameObject.Find("auto_baricade").transform;
        auto_baricade1 parked = barricade.GetComponent<auto_baricade1>();
        // Two rounds check that the barricade comes back after it goes: each waits about 30
        // seconds parked at y 111, then up to 40 more for it to drop below 100.
        for (int round = 0; round < 2; round++)
        {
            Play.Run(29.9f);
            Assert.Equal(111, barricade.position.y);
            Assert.True(Play.Until(() => barricade.position.y < 100, 40));
            Assert.InRange(barricade.position.z - player.transform.position.z, 44.99f, 45.01f);
            Assert.Equal(0, barricade.position.x);
            Assert.False(traffic.enabled);
            // Pushing cop1 out to x 5 lets the next frame show it set back to −0.8 with a yaw of
            // 280.
            parked.cop1.transform.localPosition = new Vector3(5, 0, 0);
            // 13.1 past the barricade counts as past: one frame later it is parked at y 111 again
            // and traffic is on.
            player.transform.position = new Vector3(0, 0, barricade.position.z + 13.1f);
            Play.Run(Play.frame);
            Assert.Equal(111, barricade.position.y);
            Assert.True(traffic.enabled);
            Assert.Equal(-0.8f, parked.cop1.transform.localPosition.x);
            Assert.InRange(parked.cop1.transform.eulerAngles.y, 279.9f, 280.1f);
        }
    }

    [Fact]
    public void SpikesStandInThePlayersLaneStopTrafficAndCutHisSpeedByAThird()
    {
        GameObject player = Play.Quiet();
        controller drive = player.GetComponent<controller>();
        car_resp traffic = player.GetComponent<car_resp>();
        Play.Run(Play.frame);
        Play.Set(player.GetComponent<police_status>(), "baric", 1000f);
        Transform spikes = GameObject.Find("shipi").transform;
        Play.Run(29.9f);
        Assert.Equal(111, spikes.position.y);
        // Moving him to x 2.2 before the spikes come must put them at x 1.5, in his lane.
        player.transform.position = new Vector3(2.2f, 0, player.transform.position.z);
        Assert.True(Play.Until(() => spikes.position.y < 100, 40));
        Assert.InRange(spikes.position.z - player.transform.position.z, 44.99f, 45.01f);
        Assert.Equal(1.5f, spikes.position.x);
        Assert.False(traffic.enabled);
        float before = drive.speed;
        // The assignment inside keeps before at the last frame's speed and is false for any speed
        // of 0 or more, so the wait ends only on a frame whose speed is under 90% of the one
        // before; that drop must be about a third.
        Assert.True(Play.Until(() => drive.speed < before * 0.9f || (before = drive.speed) < 0, 5));
        Assert.InRange(drive.speed / before, 0.666f, 0.67f);
        player.transform.position = spikes.position + new Vector3(0, 0, 13.1f);
        Play.Run(Play.frame);
        Assert.Equal(111, spikes.position.y);
        Assert.True(traffic.enabled);
    }

    [Fact]
    public void ACopBehindSpeedsUpToCatchThePlayerThenKeepsHisSpeed()
    {
        GameObject player = Play.Quiet();
        controller drive = player.GetComponent<controller>();
        drive.max_speed = drive.speed = 6;
        // Quiet leaves cop1c at 2; 1 lets a cop come, the one read below.
        player.GetComponent<police_status>().cop1c = 1;
        Play.Run(0.1f);
        controller_cop cop = Object.FindObjectsOfType<controller_cop>()[0];
        // Just after it comes, max_speed − accelerate must be a third of the gap: a cop 21 behind
        // gives 7.
        Assert.InRange(cop.max_speed - cop.accelerate - (player.transform.position.z - cop.transform.position.z) / 3, -0.01f, 0.01f);
        Assert.True(Play.Until(() => cop.transform.position.z >= player.transform.position.z + 1.5f, 10));
        Play.Run(Play.frame);
        // Once 1.5 past him, its speed must stay within −3.2 to +1.6 of his 6.
        Assert.InRange(cop.speed - drive.speed, -3.2f, 1.6f);
    }

    [Fact]
    public void ACopSteersAroundACarAheadAndBackFromTheEdge()
    {
        GameObject player = Play.Quiet();
        Play.Run(Play.frame);
        player.GetComponent<controller>().speed = 10;
        GameObject o = (GameObject)Object.Instantiate(player.GetComponent<police_status>().cop1, player.transform.position + new Vector3(0, 0, -30), Quaternion.identity);
        controller_cop cop = o.GetComponent<controller_cop>();
        cop.speed = 8;
        // car_02 4.5 ahead of a cop at 8 must push it more than 0.3 off the centre within a
        // second.
        GameObject.Find("car_02").transform.position = o.transform.position + new Vector3(0, 0, 4.5f);
        Play.Run(1);
        Assert.True(Math.Abs(o.transform.position.x) > 0.3f);
        GameObject.Find("car_02").transform.position = new Vector3(50, 0, 0);
        // From x 2.4 a second alone must bring it under 2.2.
        o.transform.position = new Vector3(2.4f, 0, o.transform.position.z);
        cop.speed = 8;
        Play.Run(1);
        Assert.True(o.transform.position.x < 2.2f);
        cop.speed = 6;
        Play.Set(cop, "timer", 0f);
        GameObject.Find("car_02").transform.position = o.transform.position + new Vector3(-0.84f, 0, 2.6f);
        Play.Run(Play.frame);
        // Expected 6 − 0.02 × 5 × (2.8 − gap), the gap being car_02's z less 0.6 less the cop's z
        // after the frame: a gap of 2.0 gives 6 − 0.1 × 0.8 = 5.92.
        Assert.InRange(cop.speed - (6 - Play.frame * 5 * (2.8f - (GameObject.Find("car_02").transform.position.z - 0.6f - o.transform.position.z))), -0.001f, 0.001f);
    }

    [Fact]
    public void ACopAlongsideASlowPlayerBustsHimAfter2Point8Seconds()
    {
        // maxs at 0 leaves the bust a best to write, expected within 12 of the floored z times 4.
        PlayerPrefs.SetInt("maxs", 0);
        GameObject player = Play.Quiet();
        controller drive = player.GetComponent<controller>();
        police_status status = player.GetComponent<police_status>();
        status.cop1c = 1;
        Play.Run(0.1f);
        drive.max_speed = 0;
        drive.speed = 0;
        Object.FindObjectsOfType<controller_cop>()[0].transform.position = player.transform.position + new Vector3(1.5f, 0, 0);
        GUITexture defeat = GameObject.Find("defeat").guiTexture;
        // 2.7 seconds beside a stopped player show nothing; defeat must begin within 3 more, at
        // 0.05–0.06 on its first frame.
        Play.Run(2.7f);
        Assert.Equal(0, defeat.color.a);
        Assert.True(Play.Until(() => defeat.color.a > 0, 3));
        Assert.InRange(defeat.color.a, 0.05f, 0.06f);
        Assert.True(GameObject.Find("CameraPivot").GetComponent<rotate_y>().enabled);
        Assert.False(status.enabled);
        Assert.InRange(PlayerPrefs.GetInt("maxs"), Mathf.Floor(player.transform.position.z) * 4 - 12, Mathf.Floor(player.transform.position.z) * 4 + 12);
        Assert.Equal(0, drive.max_speed);
        Assert.True(Play.Until(() => defeat.color.a > 1, 30));
        // Once defeat is past 1, a press reloads the game level and Frame reports the load.
        Assert.True(Host.Frame(Play.frame, default(Vector3), true, false));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ACopTakesDamageFromBumpsAndCollisionsAndSmokesNearThePlayer()
    {
        GameObject player = Play.Quiet();
        Play.Run(Play.frame);
        GameObject o = (GameObject)Object.Instantiate(player.GetComponent<police_status>().cop1, player.transform.position + new Vector3(1.5f, 0, -3), Quaternion.identity);
        controller_cop cop = o.GetComponent<controller_cop>();
        Transform car = GameObject.Find("car_02").transform;
        // Half a unit to the side leaves hp at 90; 1.5 ahead with timer at −1 takes it to 60 and
        // shows one hit1.
        car.position = o.transform.position + new Vector3(0.5f, 0, 0);
        Play.Run(Play.frame);
        Assert.Equal(90, cop.hp);
        car.position = o.transform.position + new Vector3(0, 0, 1.5f);
        Play.Set(cop, "timer", -1f);
        Play.Run(Play.frame);
        Assert.Equal(60, cop.hp);
        Assert.Single(Array.FindAll(Object.FindObjectsOfType<ParticleEmitter>(), e => e.gameObject.name == "hit1" && e.emit));
        // hp 30 lights smoke1 only; hp 10 lights smoke2 as well.
        cop.hp = 30;
        Play.Run(Play.frame);
        Assert.True(cop.smoke1.GetComponent<ParticleEmitter>().emit);
        Assert.False(cop.smoke2.GetComponent<ParticleEmitter>().emit);
        cop.hp = 10;
        Play.Run(Play.frame);
        Assert.True(cop.smoke2.GetComponent<ParticleEmitter>().emit);
    }

    [Fact]
    public void AWreckedCopPaysOnceFreesItsPlaceAndGoesTenSecondsLater()
    {
        GameObject player = Play.Quiet();
        police_status status = player.GetComponent<police_status>();
        Play.Run(Play.frame);
        player.GetComponent<controller>().speed = 10;
        controller_cop[] cops = new controller_cop[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject o = (GameObject)Object.Instantiate(i == 0 ? status.cop1 : status.cop2, player.transform.position + new Vector3(i * 3 - 1.5f, 0, -2), Quaternion.identity);
            cops[i] = o.GetComponent<controller_cop>();
        }
        Play.Run(Play.frame);
        // Two wrecks at once pay 50 exp and 800–1198 gold in one frame, and nothing more the frame
        // after.
        cops[0].hp = cops[1].hp = -1;
        Play.Run(Play.frame);
        Assert.Equal(50, status.exp);
        Assert.InRange(status.gold, 800, 1198);
        Assert.Equal(1, status.cop1c);
        Assert.Equal(1, status.cop2c);
        Play.Run(Play.frame);
        Assert.Equal(50, status.exp);
        // A frame later cop1c is back at 2 while cop2c stays 1.
        Assert.Equal(2, status.cop1c);
        Assert.Equal(1, status.cop2c);
        // Ten seconds on, both are destroyed, so they test false, and one controller_cop remains.
        Play.Run(10);
        Assert.False(cops[0]);
        Assert.False(cops[1]);
        Assert.Single(Object.FindObjectsOfType<controller_cop>());
    }
}
