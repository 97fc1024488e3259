/*
 * Tests for pickups and the time spot. DriveToTheSpot puts the vehicle at x 75 and runs two
 * seconds. It stores the time spot and the time bar width after that drain. Triggers are sent by
 * hand, with a wheel collider as the touching body in most cases. The tests check nitro and
 * gasoline refills, the time refill and fade, and the run ending on a dry tank.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J12_PickupsTests : RunTest
{
    TimeSpot spot;
    float drained;

    // The vehicle driven up to the time spot and the nitro pickup that the terrain places, while time drains.
    void DriveToTheSpot()
    {
        StartRun();
        car.transform.position = new Vector3(75, 0.3f);
        Player.Run(2);
        spot = Find<TimeSpot>();
        // drained is the bar width after two seconds of draining. The ignored-touch test expects
        // the bar to fall below it.
        drained = hud.timeBar.bar.sizeDelta.x;
    }

    [Fact]
    public void J12_ANitroPickupFillsTheNitroAndFadesAndATimeSpotRefillsTheTime()
    {
        DriveToTheSpot();
        Collider2D wheel = car.GetComponentsInChildren<CircleCollider2D>()[0];
        // Single fails unless exactly one nitro pickup is in the scene.
        VehicleValueRestore nitro = Object.FindObjectsOfType<VehicleValueRestore>().Single(p => p.value == VehicleValueRestore.RestoreType.Nitro);
        nitro.SendMessage("OnTriggerEnter2D", wheel);
        Assert.Equal(1, car.currentNitro);
        Player.Run(1);
        // One second after pickup the nitro has risen to about y 0.5 and faded to about half
        // alpha. By 2.1 s it is destroyed.
        Assert.InRange(nitro.transform.position.y, 0.45f, 0.55f);
        Assert.InRange(nitro.sprites[0].color.a, 0.45f, 0.55f);
        Player.Run(1.1f);
        Assert.True(nitro == null);

        spot.SendMessage("OnTriggerEnter2D", wheel);
        Player.Frame();
        // A width above 97 after one frame shows the time bar was refilled.
        Assert.True(hud.timeBar.bar.sizeDelta.x > 97);
        Assert.True(spot.sound.isPlaying);
        Player.Run(0.5f);
        Assert.InRange(spot.graphics[0].color.a, 0.4f, 0.6f);
        Player.Run(0.7f);
        Assert.Null(Find<TimeSpot>());
        // Besides the TimeSpot component, no object named Time Spot(Clone) may remain.
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "Time Spot(Clone)");
    }

    [Fact]
    public void ATimeSpotTouchedByABodyNotOnLayer8IsIgnored()
    {
        DriveToTheSpot();
        // A box collider touches the spot instead of the vehicle, so no refill, sound or removal
        // follows.
        spot.SendMessage("OnTriggerEnter2D", Find<ObjectBehavior>().GetComponent<Collider2D>());
        Player.Run(1.2f);
        Assert.True(hud.timeBar.bar.sizeDelta.x < drained);
        Assert.False(spot.sound.isPlaying);
        Assert.True(spot != null);
    }

    [Fact]
    public void TheTankDrainsAGasolinePickupFillsItAndADryTankEndsTheRun()
    {
        DriveToTheSpot();
        // Two seconds of driving take the tank to between 0.9 and 0.99.
        Assert.InRange(car.currentGasoline, 0.9f, 0.99f);
        VehicleValueRestore gasoline = Object.FindObjectsOfType<VehicleValueRestore>().First(p => p.value == VehicleValueRestore.RestoreType.Gasoline);
        gasoline.SendMessage("OnTriggerEnter2D", car.GetComponentsInChildren<CircleCollider2D>()[0]);
        Assert.Equal(1, car.currentGasoline);

        // With gasolineWasteTime set to 1, a full tank is empty within 1.1 s. The accelerator is
        // then refused and the vehicle is dead.
        car.gasolineWasteTime = 1;
        Player.Run(1.1f);
        Assert.Equal(0, car.currentGasoline);
        Do("LandVehicleControllerUI.AcceleratorDown");
        Assert.False(car.accelerating);
        Assert.True(car.isDead);
    }
}
