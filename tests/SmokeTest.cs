using UnityEngine;
using Xunit;

public class SmokeTest
{
    [Fact]
    public void HeroWalksRightOnTheDKey()
    {
        World.Start(() => { });
        Host.Frames(5);
        Host.Key(KeyCode.D, true);
        Host.Seconds(1);
        Assert.InRange(World.Hero.getX(), 4, 6);
        Assert.InRange(World.Hero.getY(), 0.45f, 0.55f);
    }
}
