/*
 * Tests for the vehicle weapons, run on three vehicles. Aim starts a run with the chosen vehicle
 * and sets the shared weapon, sound and box fields, so every test calls it before reading them. It
 * then moves the first box to the given offset from the weapon. Each test presses fire and then
 * checks the weapon's one-shot sounds, the box and the HUD ammunition bar.
 */
using UnityEngine;
using Xunit;

public class J09_WeaponsTests : RunTest
{
    WeaponBehavior weapon;
    ObjectBehavior box;
    AudioSource sound;

    // A run with vehicle n and the first box moved to dx, dy from its weapon.
    void Aim(int vehicle, float dx, float dy)
    {
        StartRun(vehicle);
        Player.Run(0.5f);
        // Only the first WeaponBehavior under the vehicle and the first AudioSource under that
        // weapon are used.
        weapon = car.GetComponentsInChildren<WeaponBehavior>()[0];
        sound = weapon.GetComponentsInChildren<AudioSource>()[0];
        box = Find<ObjectBehavior>();
        // new Vector3(dx, dy) leaves z at zero, so the box is offset from the weapon in x and y
        // only.
        box.transform.position = weapon.transform.position + new Vector3(dx, dy);
    }

    [Fact]
    public void J09_EachWeaponDamagesAndPushesItsTargetWhileFiring()
    {
        // Vehicles 0, 1 and 2 are checked in turn. Only vehicle 0 checks the fire effect and the
        // logged shot. Vehicle 1 is cast to FlamethrowerBehavior. Vehicle 2 has its trigger
        // contact sent by hand each frame.
        for (int n = 0; n < 3; n++)
        {
            Aim(n, 3, 0);
            float pitch = sound.pitch;
            Do("LandVehicleControllerUI.FireButtonDown");
            if (n == 0)
            {
                Assert.True(weapon.transform.Find("Fire Effect").gameObject.activeSelf);
                Assert.Single(sound.oneShots);
                Assert.Contains("Weapon Shot", log.ToString());
            }
            // The loop stops after at most 250 frames, or sooner once Unity's overloaded ==
            // reports the destroyed box as null.
            for (int i = 0; i < 250 && box != null; i++)
            {
                if (n == 2)
                    weapon.SendMessage("OnTriggerStay2D", box.GetComponent<Collider2D>());
                Player.Frame();
            }
            Assert.True(box == null);
            // The box sat 3 units ahead on x, so the first broken piece must move in +x, away from
            // the weapon.
            Assert.True(Find<ObjectDestructor>().GetComponentsInChildren<Rigidbody2D>()[0].velocity.x > 0);
            if (n == 1)
            {
                Assert.True(((FlamethrowerBehavior)weapon).flameParticle.emission.rateOverTime.constantMax > 25);
                Assert.True(sound.volume > 0.5f);
            }
            if (n == 2)
                Assert.True(sound.pitch > pitch);
        }
    }

    [Fact]
    public void TheGunFiresAgainOnlyAfterSixtyOverFireRateSeconds()
    {
        // The box sits 9 units straight above the weapon. Holding fire gives one shot by 1.9 s and
        // a second by 2.1 s, which brackets the refire interval between the two.
        Aim(0, 0, 9);
        Do("LandVehicleControllerUI.FireButtonDown");
        Player.Run(1.9f);
        Assert.Single(sound.oneShots);
        Player.Run(0.2f);
        Assert.Equal(2, sound.oneShots.Count);
    }

    [Fact]
    public void AGunTargetOutsideTheAngleIsNotHit()
    {
        // A box at (2, 2), 45 degrees off the weapon, is outside the gun's angle. The shot still
        // sounds, but the box is neither destroyed nor moved.
        Aim(0, 2, 2);
        Do("LandVehicleControllerUI.FireButtonDown");
        Player.Run(0.5f);
        Assert.Single(sound.oneShots);
        Assert.True(box != null);
        Assert.Equal(Vector2.zero, box.rigidbody.velocity);
    }

    [Fact]
    public void EmptyAmmunitionBlocksTheWeaponsForTheBlockTime()
    {
        // Holding fire for 7.5 s gives three shots and empties the ammunition bar to width 0. A
        // fourth shot comes only after 0.6 s more, once the block time has passed.
        Aim(0, 0, 9);
        Do("LandVehicleControllerUI.FireButtonDown");
        Player.Run(7.5f);
        Assert.Equal(3, sound.oneShots.Count);
        Assert.Equal(0, hud.ammunitionBar.bar.sizeDelta.x);
        Player.Run(0.6f);
        Assert.Equal(4, sound.oneShots.Count);
    }
}
