// What a run meets: the vehicles' weapons and the scenery of the maps.
using UnityEngine;

namespace Example
{
    public static partial class Host
    {
        // The weapon child of vehicle prefab n (0: a gun, 1: a flamethrower, 2: a chainsaw).
        static GameObject Weapon(int vehicle)
        {
            return null;
        }

        // The map's scenery: SceneObjectsInstancer, Terrain2D and SceneObjectsDestructor with their prefabs.
        static void Scenery()
        {
        }
    }
}
