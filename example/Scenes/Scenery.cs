// What a run meets: the vehicles' weapons and the scenery of the maps.
using UnityEngine;

namespace Example
{
    public static partial class Host
    {
        // The weapon child of vehicle prefab n (0: a gun, 1: a flamethrower, 2: a chainsaw).
        static GameObject Weapon(int vehicle)
        {
            // vehicle picks the name; any value outside 0 to 2 throws here, so the final else only
            // ever builds the chainsaw.
            GameObject weapon = Make.Object(new[] { "Gun", "Flamethrower", "Chainsaw" }[vehicle]);
            // The weapon is on layer 8, and its sound is a child named after the weapon plus "
            // Sound".
            weapon.layer = 8;
            // Unparented here, so this local position equals the world position until a parent is
            // set.
            weapon.transform.localPosition = new Vector3(1.5f, 0.5f, 0f);
            AudioSource sound = Make.Sound(weapon.name + " Sound", weapon.transform);
            if (vehicle == 0)
            {
                GunBehavior gun = weapon.AddComponent<GunBehavior>();
                gun.center = weapon.transform;
                gun.sound = sound;
                gun.fireEffect = Make.Add<SpriteRenderer>("Fire Effect", weapon.transform).transform;
                // The fire effect starts hidden.
                gun.fireEffect.gameObject.SetActive(false);
            }
            else if (vehicle == 1)
            {
                FlamethrowerBehavior flame = weapon.AddComponent<FlamethrowerBehavior>();
                flame.center = weapon.transform;
                flame.flameSound = sound;
                flame.flameParticle = Make.Add<ParticleSystem>("Flame", weapon.transform);
            }
            else
            {
                // The chainsaw uses a 1.2 by 0.4 collider.
                weapon.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.4f);
                weapon.AddComponent<ChainsawBehavior>().sound = sound;
            }
            return weapon;
        }

        // The map's scenery: SceneObjectsInstancer, Terrain2D and SceneObjectsDestructor with their prefabs.
        static void Scenery()
        {
            SceneObjectsInstancer instancer = Make.Add<SceneObjectsInstancer>("Scene Objects");
            // Boxes spawn with chance rising from 0.6 to 1 along the curve, characters from 0.4 to
            // 0.5; the only special object is the gasoline pickup.
            instancer.maxMapLength = 500;
            instancer.objects = new[]
            {
                new SceneObjectsInstancer.ObjectSettings { prefab = Box(), chance = new AnimationCurve(new Keyframe(0f, 0.6f), new Keyframe(1f, 1f)) },
                new SceneObjectsInstancer.ObjectSettings { prefab = Character(), chance = new AnimationCurve(new Keyframe(0f, 0.4f), new Keyframe(1f, 0.5f)) },
            };
            instancer.specialObjects = new[] { new SceneObjectsInstancer.SpecialObjectSettings { prefab = Pickup(VehicleValueRestore.RestoreType.Gasoline) } };
            Terrain2D terrain = Make.Add<Terrain2D>("Terrain");
            // Fixed items: a time spot at x = 60 and a nitro pickup at x = 100.
            terrain.instanceObjects = new[]
            {
                new Terrain2D.GameTerrainObject { prefab = TimeSpotPrefab(), position = new Vector2(60f, 0.5f) },
                new Terrain2D.GameTerrainObject { prefab = Pickup(VehicleValueRestore.RestoreType.Nitro), position = new Vector2(100f, 0f) },
            };
            // A 1 by 100 collider 30 units behind the camera, moving with it; Camera.main must
            // exist first.
            BoxCollider2D destructor = Make.Add<BoxCollider2D>("Scene Objects Destructor", Camera.main.transform);
            destructor.size = new Vector2(1f, 100f);
            destructor.transform.localPosition = new Vector3(-30f, 0f, 0f);
            destructor.gameObject.AddComponent<SceneObjectsDestructor>();
        }

        // A body with a box shape and a sprite, the stuff scenery is made of.
        static GameObject Body(string name, Transform parent, int layer, float x = 0f, float y = 0f)
        {
            // The body is placed at (x, y) local to its parent, with a Rigidbody2D, a 0.5 by 0.5
            // box collider and a sprite.
            GameObject body = Make.Object(name, parent);
            body.layer = layer;
            body.transform.localPosition = new Vector3(x, y, 0f);
            body.AddComponent<Rigidbody2D>();
            body.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            body.AddComponent<SpriteRenderer>();
            return body;
        }

        // A breakable box (layer 11) and its broken pieces, which fade and go.
        static GameObject Box()
        {
            return Asset("box", () => Player.Prefab(() =>
            {
                // Boxes are on layer 11 and give 10 coins.
                GameObject box = Body("Box", null, 11);
                ObjectBehavior behavior = box.AddComponent<ObjectBehavior>();
                behavior.rigidbody = box.GetComponent<Rigidbody2D>();
                behavior.brokenSoundTag = "box_break";
                behavior.rewardCoins = 10;
                behavior.brokenPrefab = Player.Prefab(() =>
                {
                    GameObject pieces = Make.Object("Box Pieces");
                    pieces.AddComponent<ObjectDestructor>().fadeSprites = true;
                    // The four pieces form a 2 by 2 grid, using x = i % 2 * 0.5 - 0.25 and y = i /
                    // 2 * 0.5 - 0.25: 0 at (-0.25, -0.25), 1 at (0.25, -0.25), 2 at (-0.25, 0.25),
                    // 3 at (0.25, 0.25). They are on layer 0.
                    for (int i = 0; i < 4; i++)
                        Body("Piece " + i, pieces.transform, 0, i % 2 * 0.5f - 0.25f, i / 2 * 0.5f - 0.25f);
                    return pieces;
                });
                return box;
            }));
        }

        // A character whose parts match the ragdoll's bodies by name; the ragdoll's limbs are jointed to its torso.
        static GameObject Character()
        {
            return Asset("character", () => Player.Prefab(() =>
            {
                GameObject character = Make.Object("Character");
                character.layer = 12;
                CharacterBehavior behavior = character.AddComponent<CharacterBehavior>();
                behavior.rigidbody = character.AddComponent<Rigidbody2D>();
                behavior.mainCollider = character.AddComponent<BoxCollider2D>();
                // Head at +0.75 and Legs at -0.75 are sprites only; the ragdoll's limbs use the
                // same names and offsets.
                Make.Add<SpriteRenderer>("Head", character.transform).transform.localPosition = new Vector3(0f, 0.75f, 0f);
                Make.Add<SpriteRenderer>("Legs", character.transform).transform.localPosition = new Vector3(0f, -0.75f, 0f);
                behavior.ragdollPrefab = Player.Prefab(() =>
                {
                    GameObject ragdoll = Body("Ragdoll", null, 12);
                    RagdollController controller = ragdoll.AddComponent<RagdollController>();
                    controller.ajustBreakForces = true;
                    controller.breakForce = 300f;
                    controller.breakTorque = 100f;
                    // One blood prefab per ragdoll build, shared by both limbs.
                    GameObject blood = Player.Prefab(() => Make.Add<ParticleSystem>("Blood").gameObject);
                    foreach (string part in new[] { "Head", "Legs" })
                    {
                        GameObject limb = Body(part, ragdoll.transform, 12, 0f, part == "Head" ? 0.75f : -0.75f);
                        // Each limb is hinged to the ragdoll root's body, gives 20 coins and plays
                        // bone_break.
                        limb.AddComponent<HingeJoint2D>().connectedBody = ragdoll.GetComponent<Rigidbody2D>();
                        RagdollEffects effects = limb.AddComponent<RagdollEffects>();
                        effects.bloodPrefab = blood;
                        effects.brokenSoundTag = "bone_break";
                        effects.rewardCoins = 20;
                    }
                    return ragdoll;
                });
                return character;
            }));
        }

        // A gasoline or nitro pickup.
        static GameObject Pickup(VehicleValueRestore.RestoreType type)
        {
            // The cache key is the enum name, so Gasoline and Nitro are separate prefabs.
            return Asset(type.ToString(), () => Player.Prefab(() =>
            {
                VehicleValueRestore pickup = Make.Add<VehicleValueRestore>(type.ToString());
                pickup.value = type;
                pickup.collider = pickup.gameObject.AddComponent<CircleCollider2D>();
                pickup.sprites = new[] { pickup.gameObject.AddComponent<SpriteRenderer>() };
                return pickup.gameObject;
            }));
        }

        // A time spot: its trigger is a child, and it removes its whole root when taken.
        static GameObject TimeSpotPrefab()
        {
            return Asset("time spot", () => Player.Prefab(() =>
            {
                GameObject root = Make.Object("Time Spot");
                TimeSpot spot = Make.Add<TimeSpot>("Spot", root.transform);
                // The trigger child has radius 1.5; the sound is on the root, beside the spot.
                spot.gameObject.AddComponent<CircleCollider2D>().radius = 1.5f;
                spot.graphics = new[] { spot.gameObject.AddComponent<SpriteRenderer>() };
                spot.sound = Make.Sound("Time Spot Sound", root.transform);
                return root;
            }));
        }
    }
}
