/*
 * Drives a ship into the water of a running match and checks several things in turn. It must be
 * pushed upward with bubbles playing, then settle between -11 and -9 with almost no vertical
 * speed. Lifted out, the bubbles must stop. After a 500-damage hit it must leave both the water's
 * flag and the buoyancy list, then come back active at x -60.
 */
using UnityEngine;
using Xunit;

public class LiquidTests : GameTest
{
    [Fact]
    public void AShipInTheWaterFloatsWithBubblesAndADeadOneIsLetGo()
    {
        Match(5);
        Press(KeyCode.F);
        GameObject ship = Obj("Player1");
        ParticleSystem bubbles = Obj("Bubbles").GetComponent<ParticleSystem>();
        ship.transform.position = new Vector3(120, -40, 0);
        Wait(0.5f);
        Assert.True(ship.rigidbody.velocity.y > 0);
        Assert.True(bubbles.isPlaying);
        Wait(10);
        Assert.InRange(ship.transform.position.y, -11, -9);
        Wait(3);
        Assert.InRange(ship.transform.position.y, -11, -9);
        Assert.True(Mathf.Abs(ship.rigidbody.velocity.y) < 0.5f);
        ship.transform.position = new Vector3(60, 20, 0);
        Wait(0.1f);
        Assert.False(bubbles.isPlaying);
        ship.transform.position = new Vector3(120, -40, 0);
        Wait(0.2f);
        ship.SendMessage("ApplyDamage", 500f);
        Wait(0.6f);
        Water2D water = Get<Water2D>("Water");
        Assert.False(water.player1InWater);
        Assert.DoesNotContain(ship.rigidbody, Get<Buoyancy2D>("Water").floating);
        Wait(4.5f);
        Assert.True(ship.activeSelf);
        Assert.False(bubbles.isPlaying);
        Assert.Equal(-60, ship.transform.position.x);
    }
}
