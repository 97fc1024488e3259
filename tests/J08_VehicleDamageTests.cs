/*
 * Checks vehicle damage. Hit sends OnCollisionEnter2D with an upward relative speed to the car or
 * a named part and runs a frame, and Playing reads a damage particle by its clone name. Hits by a
 * layer-11 box add damage, with smoke after two, fire after three and the broken engine at 1. Hits
 * from the ground play a sound but do no damage.
 */
using UnityEngine;
using Xunit;

public class J08_VehicleDamageTests : RunTest
{
    void Hit(Collider2D by, float speed, string part = null)
    {
        GameObject target = part == null ? car.gameObject : car.transform.Find(part).gameObject;
        target.SendMessage("OnCollisionEnter2D", new Collision2D { collider = by, relativeVelocity = new Vector2(0, speed) });
        Player.Frame();
    }

    bool Playing(string particle)
    {
        return car.transform.Find("Damage Effects/" + particle + "(Clone)").GetComponent<ParticleSystem>().isPlaying;
    }

    [Fact]
    public void J08_ObstacleHitsAddDamageWithSmokeThenFireThenTheBrokenEngine()
    {
        StartRun();
        // Layer 11 is the layer whose hits count as damage here.
        Collider2D box = new GameObject("Box") { layer = 11 }.AddComponent<BoxCollider2D>();
        Assert.Equal(0.14f, car.transform.Find("Exhaust/Exhaust Smoke").GetComponent<ParticleSystem>().startColor.a, 3);
        Hit(box, 150);
        Hit(box, 150, "Back Wheel");
        // A body hit and a back-wheel hit, both at speed 150, add up to 0.6.
        Assert.Equal(0.6f, car.currentDamages, 3);
        // Two hits played a single hit sound.
        Assert.Single(Sound("vehicle_hit").oneShots);
        Assert.True(Playing("Smoke"));
        Assert.False(Playing("Fire"));
        Hit(box, 150);
        Assert.True(Playing("Fire"));
        Hit(box, 150);
        // After the fourth hit the damage stands at exactly 1, and the broken-engine text appears.
        Assert.Equal(1, car.currentDamages);
        Assert.Contains("Engine broken!", Texts());
    }

    [Fact]
    public void HitsFromOtherLayersSoundButDoNoDamage()
    {
        StartRun();
        Collider2D ground = Example.Host.Active("Ground").GetComponent<Collider2D>();
        Hit(ground, 50);
        // The ground touches both body and wheel, yet damage stays 0 and only one sound plays.
        Hit(ground, 50, "Front Wheel");
        Assert.Equal(0, car.currentDamages);
        Assert.Single(Sound("vehicle_hit").oneShots);
    }
}
