// The vehicle prefabs and the collections of vehicles and maps that the menus sell.
using System.Reflection;
using UnityEngine;

namespace Example
{
    public static partial class Host
    {
        /// <summary>
        /// Indexed by vehicle number. Vehicle(n) uses entry n for the root's name and for the
        /// paint's uniqueID, and the price array in Vehicles must stay in the same order.
        /// </summary>
        static readonly string[] vehicleTags = { "jeep", "truck", "buggy" };

        public static BuyableObjectsCollection Vehicles()
        {
            return Asset("vehicles", () =>
            {
                // Prices follow the tag order: jeep 0, truck 5000, buggy 20000. Collection passes
                // true as its last argument only for a price of 0, which here means only the jeep.
                var c = Collection("vehicles", vehicleTags, new[] { 0, 5000, 20000 }, Vehicle);
                // The bound of 3 must match vehicleTags. The vehicle root has no SpriteRenderer of
                // its own, so Collection leaves the image null, and this loop replaces it with the
                // sprite of the Body child.
                for (int i = 0; i < 3; i++)
                    c.prefabs[i].image = ((GameObject)c.prefabs[i].prefab).transform.Find("Body").GetComponent<SpriteRenderer>().sprite;
                return c;
            });
        }

        public static BuyableObjectsCollection Maps()
        {
            // The collection's id is scenes even though it is stored under maps. Every prefab is
            // null, so both map images stay null. The desert map is free.
            return Asset("maps", () => Collection("scenes", new[] { "desert", "hills" }, new[] { 0, 8000 }, i => null));
        }

        public static BuyableObjectsCollection Rims()
        {
            // The red channel is 80*i, so the rims are (0,80,80), (80,80,80) and (160,80,80). The
            // first rim matches the default rim colour that Vehicle draws.
            return Asset("rims", () => Collection("rims", new[] { "rim_classic", "rim_sport", "rim_star" }, new[] { 0, 1500, 3000 },
                i => Player.Prefab(() => Picture("Rim", null, 16, 16, new Color32((byte)(80 * i), 80, 80, 255)).gameObject)));
        }

        public static BuyableObjectsCollection Roofs()
        {
            // The green channel is 100*i, giving 0 and 100. The byte cast is unchecked, so a
            // fourth roof (i = 3, 300) would wrap around to 44.
            return Asset("roofs", () => Collection("roofs", new[] { "roof_rack", "roof_lights" }, new[] { 2000, 4000 },
                i => Player.Prefab(() => Picture("Roof " + i, null, 48, 8, new Color32(40, (byte)(100 * i), 200, 255)).gameObject)));
        }

        /// <summary>
        /// tags and prices are parallel arrays. prices must be at least as long as tags, or the
        /// loop throws. prefab is called once per index, in order.
        /// </summary>
        static BuyableObjectsCollection Collection(string id, string[] tags, int[] prices, System.Func<int, Object> prefab)
        {
            var c = ScriptableObject.CreateInstance<BuyableObjectsCollection>();
            c.uniqueID = id;
            var items = new BuyableObjectsCollection.Prefab[tags.Length];
            for (int i = 0; i < tags.Length; i++)
            {
                Object p = prefab(i);
                // The sprite is read only from a SpriteRenderer on the prefab's own root. A null
                // prefab, or one that is not a GameObject, gives a null sprite.
                SpriteRenderer r = (p as GameObject)?.GetComponent<SpriteRenderer>();
                items[i] = new BuyableObjectsCollection.Prefab(tags[i], p, r?.sprite, prices[i], prices[i] == 0);
            }
            c.prefabs = items;
            return c;
        }

        // A texture filled with one colour, shown by a sprite of 32 pixels a unit.
        static Texture2D Fill(int w, int h, Color32 colour)
        {
            var t = new Texture2D(w, h);
            // A buffer of exactly w*h colours, one for every pixel, all set to colour; SetPixels32
            // needs that exact count.
            var pixels = new Color32[w * h];
            System.Array.Fill(pixels, colour);
            t.SetPixels32(pixels);
            return t;
        }

        static SpriteRenderer Picture(string name, Transform parent, int w, int h, Color32 colour)
        {
            SpriteRenderer r = Make.Add<SpriteRenderer>(name, parent);
            // The pivot is at the centre and the scale is 32 pixels per unit, so the 64×32 body
            // spans 2×1 units and a 16×16 rim spans 0.5×0.5 units.
            r.sprite = Sprite.Create(Fill(w, h, colour), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f), 32);
            return r;
        }

        static GameObject Particles(string name, bool playOnAwake)
        {
            return Player.Prefab(() =>
            {
                ParticleSystem p = Make.Add<ParticleSystem>(name);
                // Every caller in this file passes false, so skid, smoke and fire particles do not
                // start on their own.
                p.playOnAwake = playOnAwake;
                return p.gameObject;
            });
        }

        // Vehicle n: body sprite, two wheels on joints (the back one driven), a roof part, a weapon, effects.
        static GameObject Vehicle(int n)
        {
            return Player.Prefab(() =>
            {
                GameObject root = Make.Object(vehicleTags[n]);
                // The root and both wheels share layer 8.
                root.layer = 8;
                // Mass grows with n: jeep 10, truck 15, buggy 20. Motor torque below grows the
                // same way: 2000, 2500, 3000.
                root.AddComponent<Rigidbody2D>().mass = 10 + 5 * n;
                NormalCarBehavior car = root.AddComponent<NormalCarBehavior>();
                car.engineAudioClip = new AudioClip { name = "engine" };
                car.motorTorque = 2000 + 500 * n;
                // Base prices in the order nitro, motor, breaks, suspensions, tires, wheels, each
                // multiplied by n+1. For the truck (n = 1), nitro starts at 6000 and tires at
                // 3000.
                int[] prices = { 3000, 2000, 1500, 1000, 1500, 2500 };
                var s = new VehicleBehavior.PerformanceSetting[6];
                for (int i = 0; i < 6; i++)
                    s[i] = new VehicleBehavior.PerformanceSetting { use = true, startPrice = prices[i] * (n + 1) };
                car.performanceSettings = new LandVehicleBehavior.PerformanceSettings { nitro = s[0], motor = s[1], breaks = s[2], suspensions = s[3], tires = s[4], wheels = s[5] };
                // Sets a non-public instance field by reflection, true only for the truck.
                // LandVehicleBehavior must declare a field named useNitro, because GetField
                // returns null otherwise and SetValue then throws.
                typeof(LandVehicleBehavior).GetField("useNitro", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(car, n == 1);

                // jeep (200,60,40), truck (140,120,40), buggy (80,180,40). The roof below reuses
                // the same colour.
                Color32 colour = new Color32((byte)(200 - 60 * n), (byte)(60 + 60 * n), 40, 255);
                SpriteRenderer body = Picture("Body", root.transform, 64, 32, colour);
                PaintableSprite paint = body.gameObject.AddComponent<PaintableSprite>();
                paint.tag = "body";
                // For example, jeep_body for vehicle 0.
                paint.uniqueID = vehicleTags[n] + "_body";
                paint.spriteRenderer = body;
                // The mask has the same 64×32 size as the body texture and is entirely white.
                paint.mask = Fill(64, 32, new Color32(255, 255, 255, 255));

                WheelsBehavior wheels = root.AddComponent<WheelsBehavior>();
                wheels.wheels = new WheelsBehavior.Wheel[2];
                // A single Tire material is shared by the colliders of both wheels.
                var material = new PhysicsMaterial2D { name = "Tire" };
                for (int i = 0; i < 2; i++)
                {
                    GameObject wheel = Make.Object(i == 0 ? "Back Wheel" : "Front Wheel", root.transform);
                    // Wheel 0 is the back wheel at x = -0.7 and wheel 1 the front at x = 0.7, both
                    // 0.5 below the root.
                    wheel.transform.localPosition = new Vector3(i == 0 ? -0.7f : 0.7f, -0.5f);
                    wheel.layer = 8;
                    wheel.AddComponent<Rigidbody2D>();
                    CircleCollider2D collider = wheel.AddComponent<CircleCollider2D>();
                    collider.radius = 0.3f;
                    collider.sharedMaterial = material;
                    wheel.AddComponent<WheelDamageReceiver>().vehicle = car;
                    Picture("Rim", wheel.transform, 16, 16, new Color32(0, 80, 80, 255));
                    // The joints sit on the root and connect to each wheel's body, anchored at the
                    // wheel's local position. Only wheel 0 is marked as the motor.
                    WheelJoint2D joint = root.AddComponent<WheelJoint2D>();
                    joint.connectedBody = wheel.GetComponent<Rigidbody2D>();
                    joint.anchor = wheel.transform.localPosition;
                    joint.suspension = new JointSuspension2D { frequency = 8 };
                    wheels.wheels[i] = new WheelsBehavior.Wheel { wheelJoint = joint, motor = i == 0 };
                }
                // The rim choices for the wheels come from the rims collection, under the rims
                // tag.
                wheels.wheelsPrefab = new WheelsBehavior.WheelsPrefab { tag = "rims", prefabs = Rims() };
                wheels.skidParticlePrefab = Particles("Skid", false);

                SpriteRenderer roof = Picture("Roof", root.transform, 40, 8, colour);
                roof.transform.localPosition = new Vector3(0, 0.6f);
                // The built roof, 0.6 above the root, is the default for the roof part; the roofs
                // collection supplies the alternatives.
                root.AddComponent<VehicleParts>().parts = new[] { new VehicleParts.Part { tag = "roof", defaultObj = roof.gameObject, prefabs = Roofs() } };

                GameObject weapon = Weapon(n);
                // A vehicle without a weapon gets null here, and nothing is attached.
                if (weapon != null)
                    weapon.transform.SetParent(root.transform);

                VehicleEffects effects = Make.Add<VehicleEffects>("Damage Effects", root.transform);
                effects.smokeParticlePrefab = Particles("Smoke", false);
                effects.fireParticlePrefab = Particles("Fire", false);
                VehicleAccelerationEffect exhaust = Make.Add<VehicleAccelerationEffect>("Exhaust", root.transform);
                // The exhaust sits at x = -1, behind the back wheel at -0.7.
                exhaust.transform.localPosition = new Vector3(-1, -0.2f);
                exhaust.smokeParticles = new[] { Make.Add<ParticleSystem>("Exhaust Smoke", exhaust.transform) };
                exhaust.fireParticles = new[] { Make.Add<ParticleSystem>("Exhaust Fire", exhaust.transform) };
                return root;
            });
        }
    }
}
