/*
 * Tests for CameraVehicleFocus. The camera trails the vehicle and widens its orthographic size
 * with speed. CenterVehicle snaps position and size back at once. A camera created while no
 * vehicle is selected must start following once one is set.
 */
using UnityEngine;
using Xunit;

public class J14_CameraTests : RunTest
{
    [Fact]
    public void J14_TheCameraFollowsTheVehicleZoomsOutWithSpeedAndCentresAtOnce()
    {
        StartRun();
        Camera camera = Camera.main;
        Do("CameraVehicleFocus.CenterVehicle");
        float still = camera.orthographicSize;
        Assert.Equal(0, camera.transform.position.x, 0);

        car.rigidbody.velocity = new Vector2(-25, 0);
        car.transform.position = new Vector3(-30, 0.3f);
        Player.Run(2);
        Assert.True(camera.orthographicSize > still);
        // At -25 speed from x -30, after two seconds the camera sits between -25 and -5, behind
        // the vehicle and zoomed out.
        Assert.InRange(camera.transform.position.x, -25, -5);

        Do("CameraVehicleFocus.CenterVehicle");
        Assert.Equal(-30, camera.transform.position.x, 0);
        Assert.Equal(0.3f, camera.transform.position.y, 0);
        // Centring also restores the size measured at rest, within 0.01.
        Assert.Equal(still, camera.orthographicSize, 0.01f);
    }

    [Fact]
    public void ACameraStartedBeforeTheVehicleFollowsItOnceItComes()
    {
        StartRun();
        // The selection is cleared so the late camera's first frame runs with no vehicle to
        // follow.
        VehicleSelection.instance = null;
        Camera camera = Example.Make.Add<Camera>("Late Camera");
        camera.gameObject.AddComponent<CameraVehicleFocus>();
        Player.Frame();
        VehicleSelection.instance = car.gameObject;
        car.transform.position = new Vector3(-30, 0.3f);
        Player.Run(2);
        Assert.InRange(camera.transform.position.x, -25, -5);
    }
}
