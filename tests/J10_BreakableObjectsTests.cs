/*
 * Tests for breakable boxes. A collision of relative speed 8 plus 3 direct damage destroys the
 * first box. That pays money, counts it as broken and leaves pieces that fade and disappear. A
 * single hit of 10 with no direct damage leaves the box whole. The first test also sends a passed
 * pickup into the scene destructor's trigger and expects it removed.
 */
using Example;
using UnityEngine;
using Xunit;

public class J10_BreakableObjectsTests : RunTest
{
    [Fact]
    public void J10_ABoxBrokenAtItsLimitPaysAndLeavesPiecesThatFadeAndPassedObjectsAreRemoved()
    {
        StartRun();
        ObjectBehavior box = Find<ObjectBehavior>();
        // Precision 1 compares after rounding to one decimal place, so the box must start near x
        // 39.
        Assert.Equal(39, box.transform.position.x, 1);
        box.rigidbody.velocity = new Vector2(4, 0);
        box.SendMessage("OnCollisionEnter2D", new Collision2D { relativeVelocity = new Vector2(8, 0) });
        box.ApplyDamage(3);
        Player.Run(0.1f);
        Assert.True(box == null);
        Assert.Single(Sound("box_break").oneShots);
        // Money rises from 10000 to 10010 and the broken count reaches 10.
        Assert.Equal(10010, GameManager.Money.money);
        Assert.Equal(10, GameValues.objectsBroken);
        ObjectDestructor pieces = Find<ObjectDestructor>();
        // Every piece inherits the box's (4, 0) velocity.
        Assert.All(pieces.GetComponentsInChildren<Rigidbody2D>(), r => Assert.Equal(new Vector2(4, 0), r.velocity));
        Player.Run(1.5f);
        // At 1.6 s the first piece is part faded, with alpha between 0.1 and 0.9. By 2.2 s the
        // whole destructor is gone.
        Assert.InRange(pieces.GetComponentsInChildren<SpriteRenderer>()[0].color.a, 0.1f, 0.9f);
        Player.Run(0.6f);
        Assert.True(pieces == null);

        VehicleValueRestore passed = Find<VehicleValueRestore>();
        Host.Active("Scene Objects Destructor").SendMessage("OnTriggerEnter2D", passed.GetComponent<Collider2D>());
        Player.Frame();
        Assert.True(passed == null);
    }

    [Fact]
    public void DamageBelowTheLimitLeavesTheBoxWhole()
    {
        StartRun();
        ObjectBehavior box = Find<ObjectBehavior>();
        box.SendMessage("OnCollisionEnter2D", new Collision2D { relativeVelocity = new Vector2(10, 0) });
        Player.Run(0.5f);
        Assert.True(box != null);
        Assert.Empty(Sound("box_break").oneShots);
        Assert.Null(Find<ObjectDestructor>());
    }
}
