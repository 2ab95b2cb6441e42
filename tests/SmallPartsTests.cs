/*
 * These tests build small GUI, rotation, camera and animation setups in an empty scene, advance a
 * frame or more, and check the resulting sizes, angles, view direction and playing clip.
 */
using UnityEngine;
using Xunit;

public class SmallPartsTests
{
    [Fact]
    public void GuiFixResolutionScalesFrom480x320ThenGoes()
    {
        Play.Empty();
        Screen.width = 960;
        Screen.height = 640;
        GameObject button = new GameObject("button");
        GUITexture texture = button.AddComponent<GUITexture>();
        texture.pixelInset = new Rect(10, 10, 96, 32);
        button.AddComponent<GUI_fix_resolution>();
        GameObject label = new GameObject("label");
        label.AddComponent<GUIText>();
        label.AddComponent<GUI_fix_resolution>().text_height = 16;
        Play.Run(Play.frame);
        // A 960×640 screen is twice 480×320, so the 96×32 inset doubles to 192×64 and its offset
        // ends at 0, 0.
        Assert.Equal(new Rect(0, 0, 192, 64), texture.pixelInset);
        Assert.Equal(32, label.guiText.fontSize);
        // One frame is enough for the component to scale and then remove itself.
        Assert.Null(button.GetComponent<GUI_fix_resolution>());
    }

    [Fact]
    public void RotateYTurnsRotateZFlipsAndCameraZoomLooksAtItsObject()
    {
        Play.Empty();
        GameObject car = new GameObject("car");
        car.AddComponent<rotate_y>().speed = 30;
        car.AddComponent<CameraZoom>();
        GameObject light = new GameObject("light");
        light.AddComponent<rotate_z>().speed = 0.5f;
        GameObject camera = new GameObject("camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 3, -4);
        int flips = 0;
        float z = 0;
        for (int i = 0; i < 50; i++)
        {
            Play.Run(Play.frame);
            // Rounding to three decimals lets exact comparison detect each flip between 0 and 180.
            float now = (float)System.Math.Round(light.transform.eulerAngles.z, 3);
            flips += now == z ? 0 : 1;
            z = now;
            Assert.Contains(z, new float[] { 0, 180 });
        }
        Assert.InRange(car.transform.eulerAngles.y, 29.9f, 30.1f);
        Assert.InRange(flips, 1, 2);
        Vector3 look = camera.transform.TransformDirection(Vector3.forward);
        // From (0, 3, -4) towards the origin the direction is (0, -3, 4) / 5, which is (0, -0.6,
        // 0.8).
        Assert.InRange(look.y, -0.601f, -0.599f);
        Assert.InRange(look.z, 0.799f, 0.801f);
    }

    [Fact]
    public void NinjaPlaysTheClipByName()
    {
        Play.Empty();
        GameObject o = new GameObject("ninja");
        Animation animation = o.AddComponent<Animation>();
        animation.AddClip("run");
        o.AddComponent<ninja>().PlayAnimationClip("run");
        // No frame is run, so the clip must start within the call itself.
        Assert.True(animation.IsPlaying("run"));
    }
}
