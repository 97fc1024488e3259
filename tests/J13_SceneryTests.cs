/*
 * Tests for scenery placement. Placed lists root-level clones other than the vehicle. Drive moves
 * the vehicle 180 units in 30-unit steps, one second apart, and returns each placed name with its
 * position as one string, so two runs can be compared. The tests check where objects land, when
 * terrain objects appear, seeded repeatability and the global Random state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J13_SceneryTests : RunTest
{
    static Transform[] Placed()
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && t.name.EndsWith("(Clone)") && t.GetComponent<LandVehicleBehavior>() == null).ToArray();
    }

    // Moves the vehicle along the map for six seconds and lists what the scenery placed.
    string Drive()
    {
        for (int i = 0; i < 6; i++)
        {
            car.transform.position += new Vector3(30, 0);
            Player.Run(1);
        }
        return string.Join(" ", Placed().Select(t => t.name + t.position));
    }

    [Fact]
    public void J13_WeightedObjectsLandOnTheGroundAheadOfTheCameraAndTerrainObjectsComeAsTheVehicleNears()
    {
        StartRun();
        float camera = Camera.main.transform.position.x;
        Assert.NotEmpty(Placed());
        // At start every placed object rests at y -0.5 and lies 10 to 50 units ahead of the
        // camera.
        Assert.All(Placed(), t => Assert.Equal(-0.5f, t.position.y));
        Assert.All(Placed(), t => Assert.InRange(t.position.x, camera + 10, camera + 50));
        Assert.Null(Find<TimeSpot>());
        car.transform.position = new Vector3(31, 0.3f);
        Player.Frame();
        // The time spot appears only once the vehicle reaches x 31, and its root is placed at (60,
        // 0.5).
        Assert.Equal(new Vector3(60, 0.5f), Find<TimeSpot>().transform.root.position);

        Drive();
        Assert.NotNull(Find<ObjectBehavior>());
        Assert.NotNull(Find<CharacterBehavior>());
        float[] pickups = Object.FindObjectsOfType<VehicleValueRestore>().Where(p => p.value == VehicleValueRestore.RestoreType.Gasoline).Select(p => p.transform.position.x).ToArray();
        Assert.True(pickups.Length >= 4);
        // Each gap between successive gasoline pickups, in the order found, must be larger than
        // the one before.
        for (int i = 2; i < pickups.Length; i++)
            Assert.True(pickups[i] - pickups[i - 1] > pickups[i - 1] - pickups[i - 2]);
    }

    [Fact]
    public void TheSameSeedPlacesTheSameObjectsTwice()
    {
        StartRun();
        string first = Drive();
        StartRun();
        Assert.Equal(first, Drive());
    }

    [Fact]
    public void PlacingSceneryLeavesTheGlobalRandomWhereItWas()
    {
        StartRun();
        float first = Random.Range(0f, 1f);
        Drive();
        // If scenery placement reseeded the global Random and left it there, the next draw could
        // repeat the first. The test expects it not to.
        Assert.NotEqual(first, Random.Range(0f, 1f));
    }
}
