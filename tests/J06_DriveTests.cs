/*
 * Checks driving on a started run. The accelerator drives wheel 0 at motor speed -1000 with a
 * torque below 1000, leaves wheel 1 without a motor and raises the engine pitch, and releasing it
 * drops the torque to 0. Braking while moving forward holds the wheel with 1500 torque, nitro on
 * the truck does nothing, and wheel speed is worked out from the back wheel's rate.
 */
using UnityEngine;
using Xunit;

public class J06_DriveTests : RunTest
{
    JointMotor2D Motor(int wheel)
    {
        return car.GetComponent<WheelsBehavior>().wheels[wheel].wheelJoint.motor;
    }

    [Fact]
    public void J06_TheAcceleratorGivesTheMotorWheelItsLevelTorqueAndThePitchFollows()
    {
        StartRun();
        Do("LandVehicleControllerUI.AcceleratorDown");
        Player.Run(1);
        Assert.Equal(-1000, Motor(0).motorSpeed);
        Assert.InRange(Motor(0).maxMotorTorque, 1, 999);
        Assert.False(car.GetComponent<WheelsBehavior>().wheels[1].wheelJoint.useMotor);
        // After a second of throttle the engine pitch has reached 0.28.
        Assert.Equal(0.28f, Sound("Engine Sound").pitch, 3);

        Do("LandVehicleControllerUI.AcceleratorUp");
        Assert.Equal(0, Motor(0).maxMotorTorque);
    }

    [Fact]
    public void BrakingAgainstTheMotionAppliesBrakeTorqueInsteadOfTheMotor()
    {
        StartRun();
        // Moving forward at 10 while braking makes the brake hold the wheel: motor speed 0 and the
        // brake's 1500 torque.
        car.rigidbody.velocity = new Vector2(10, 0);
        Do("LandVehicleControllerUI.BrakeDown");
        Assert.Equal(0, Motor(0).motorSpeed);
        Assert.Equal(1500, Motor(0).maxMotorTorque);
    }

    [Fact]
    public void NitroWithoutANitroLevelHidesTheButtonAndGivesNoTorque()
    {
        // Index 1 places the truck, which has no nitro level.
        StartRun(1);
        Assert.Equal("truck(Clone)", car.name);
        Assert.False(hud.nitroButton.gameObject.activeSelf);
        Do("LandVehicleControllerUI.NitroButtonDown");
        Player.Run(0.5f);
        Assert.False(car.usingNitro);
        Assert.Equal(0, Motor(0).maxMotorTorque);
    }

    [Fact]
    public void TheWheelsReportTheAverageOfTheirMotorWheels()
    {
        StartRun();
        WheelsBehavior wheels = car.GetComponent<WheelsBehavior>();
        // Only the back wheel spins: 720 degrees a second is two turns a second, or 120 rpm.
        car.transform.Find("Back Wheel").GetComponent<Rigidbody2D>().angularVelocity = 720;
        Assert.Equal(120, wheels.GetWheelsRpm());
        // 120 × 60 × 0.6 × π / 1000 gives about 13.57.
        Assert.Equal(120 * 60 * 0.6f * Mathf.PI / 1000, wheels.GetWheelsSpeed(), 3);
    }
}
