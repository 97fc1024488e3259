// The vehicle prefabs and the collections of vehicles and maps that the menus sell.
using UnityEngine;

namespace Example
{
    public static partial class Host
    {
        public static BuyableObjectsCollection Vehicles()
        {
            return Asset("vehicles", () =>
            {
                var c = ScriptableObject.CreateInstance<BuyableObjectsCollection>();
                c.uniqueID = "vehicles";
                c.prefabs = new[]
                {
                    new BuyableObjectsCollection.Prefab("jeep", null, null, 0, true),
                    new BuyableObjectsCollection.Prefab("truck", null, null, 5000, false),
                    new BuyableObjectsCollection.Prefab("buggy", null, null, 20000, false),
                };
                return c;
            });
        }

        public static BuyableObjectsCollection Maps()
        {
            return Asset("maps", () =>
            {
                var c = ScriptableObject.CreateInstance<BuyableObjectsCollection>();
                c.uniqueID = "scenes";
                c.prefabs = new[]
                {
                    new BuyableObjectsCollection.Prefab("desert", null, null, 0, true),
                    new BuyableObjectsCollection.Prefab("hills", null, null, 8000, false),
                };
                return c;
            });
        }
    }
}
