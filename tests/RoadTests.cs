/*
 * These tests run game scenes through the Play helper, advancing simulated time frame by frame,
 * and check traffic spawning, AI cars, the thief and the road pieces only by the positions,
 * speeds, names and hit points left afterwards. Each test starts from Play.Quiet and then changes
 * just the fields it needs, such as spawn time or the player's top speed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RoadTests
{
    [Fact]
    public void TrafficCopiesTheCarsInTurnOnTheRightTurnedAroundOrOnTheLeft()
    {
        GameObject player = Play.Quiet();
        player.GetComponent<car_resp>().resp_time_max = 4;
        List<car_AI> seen = new List<car_AI>();
        List<float> times = new List<float>();
        float time = 0;
        // The loop ends after seven cars or 40 simulated seconds, so a spawner that stops fails
        // the name check below instead of looping forever.
        while (seen.Count < 7 && time < 40)
        {
            Play.Run(Play.frame);
            time += Play.frame;
            foreach (car_AI car in Object.FindObjectsOfType<car_AI>())
            {
                // Each car is recorded once, on the first frame it is found enabled, which fixes
                // its spawn time and the order of the names.
                if (!car.enabled || seen.Contains(car))
                    continue;
                seen.Add(car);
                times.Add(time);
                Transform at = car.transform;
                bool right = at.position.x > 0;
                Assert.InRange(Math.Abs(at.position.x), 0.25f, 2.5f);
                // Right-hand cars (x > 0) must face 180 degrees and appear about 35 ahead of the
                // player; left-hand cars face 0 degrees and appear about 30 ahead.
                Assert.InRange(at.position.z - player.transform.position.z, right ? 34.99f : 29.99f, right ? 35.35f : 30.35f);
                Assert.InRange(at.eulerAngles.y, right ? 179.9f : 0, right ? 180.1f : 0.1f);
                Assert.Contains(car.speed, new float[] { 3, 4 });
            }
        }
        Assert.Equal(new[] { "car_02", "car_03", "car_04", "car_05", "car_08", "car_14", "car_02" }, seen.ConvertAll(c => c.gameObject.name));
        // Spawn gaps must lie between 0.3 s and resp_time_max of 4 s, each widened by one frame
        // because times are only sampled once per frame.
        for (int i = 1; i < times.Count; i++)
            Assert.InRange(times[i] - times[i - 1], 0.3f - Play.frame, 4 + Play.frame);
    }

    [Fact]
    public void TrafficDrivesTakesTheSpeedAheadStopsForThePlayerAndGoesWhenLeftBehind()
    {
        GameObject player = Play.Quiet();
        Play.Run(Play.frame);
        player.GetComponent<controller>().max_speed = 0;
        car_AI lead = Play.Traffic(-1.5f, 10, 0, 3), follower = Play.Traffic(-1.5f, 8, 0, 4);
        car_AI oncoming = Play.Traffic(0, player.transform.position.z + 2.5f, 180, 4);
        car_AI behind = Play.Traffic(1.5f, player.transform.position.z - 16, 0, 3);
        Play.Run(1);
        // After one second the lead car ends close to 13, about 3 units past its start at 10.
        Assert.InRange(lead.transform.position.z, 12.9f, 13.1f);
        Assert.Equal(3, follower.speed);
        Assert.Equal(0, oncoming.speed);
        // Unity's bool conversion is false once the object is destroyed, so this checks that the
        // car 16 behind the player was removed.
        Assert.False(behind);
    }

    [Fact]
    public void TheThiefDrivesSteersFromCarsAndEdgesAndTakesDamage()
    {
        GameObject player = Play.Quiet();
        controller_thief thief = ((GameObject)Object.Instantiate(GameObject.Find("thief"), new Vector3(0, 0, 25), Quaternion.identity)).GetComponent<controller_thief>();
        Transform car = GameObject.Find("car_02").transform;
        Play.Run(1);
        Assert.True(thief.transform.position.z > 26);
        thief.speed = 5;
        car.position = thief.transform.position + new Vector3(-0.84f, 0, 2.6f);
        Play.Run(Play.frame);
        // The car sits 2.6 ahead, so the gap is 2.6 - 0.6 = 2.0 and speed drops by frame × 5 ×
        // (2.8 - 2.0), i.e. frame × 4.
        Assert.InRange(thief.speed - (5 - Play.frame * 5 * (2.8f - (car.position.z - 0.6f - thief.transform.position.z))), -0.001f, 0.001f);
        car.position = thief.transform.position + new Vector3(0, 0, 4.5f);
        Play.Run(0.5f);
        Assert.True(Math.Abs(thief.transform.position.x) > 0.3f);
        car.position = new Vector3(50, 0, 0);
        thief.transform.position = new Vector3(2.4f, 0, thief.transform.position.z);
        Play.Run(1);
        Assert.True(thief.transform.position.x < 2.2f);
        car.position = thief.transform.position + new Vector3(0.5f, 0, 0);
        float hp = thief.hp;
        Play.Run(Play.frame);
        // A car 0.5 to the side must cost exactly 10 hit points in a single frame.
        Assert.Equal(hp - 10, thief.hp);
    }

    [Fact]
    public void TheRoadPiecesLeapAheadInTurn()
    {
        GameObject player = Play.Quiet();
        Transform scene1 = GameObject.Find("scene1").transform, scene2 = GameObject.Find("scene2").transform;
        player.transform.position = new Vector3(0, 0, 101);
        Play.Run(Play.frame);
        // At z 101 scene1 leaps to 1930 (2 × 965) while scene2 stays at 965; at 1066 (965 + 101)
        // scene2 leaps to 2895 (3 × 965).
        Assert.Equal(1930, scene1.position.z);
        Assert.Equal(965, scene2.position.z);
        player.transform.position = new Vector3(0, 0, 1066);
        Play.Run(Play.frame);
        Assert.Equal(1930, scene1.position.z);
        Assert.Equal(2895, scene2.position.z);
    }
}
