/*
 * Adds no behavior of its own, because Start and Update only run the land vehicle logic.
 */
using UnityEngine;

public class NormalCarBehavior : LandVehicleBehavior
{
    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }
}
