using UnityEngine;
using Xunit;

public class SmallPartsTests
{
    [Fact]
    public void RotateYTurnsItsObjectAtSpeedDegreesASecond()
    {
        Play.Empty();
        GameObject o = new GameObject("car");
        o.AddComponent<rotate_y>().speed = 30;
        Play.Run(1);
        Assert.InRange(o.transform.eulerAngles.y, 29.9f, 30.1f);
    }
}
