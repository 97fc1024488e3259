/*
 * Spawns prefabs on the ground ahead of the main camera as it moves along x. Draws come from a
 * sequence seeded by randomSeed, so the same seed gives the same sequence of random values.
 * Regular objects are placed at gaps drawn between the respawn distances and shrunk by
 * distanceDecreaseCurve, and each one is picked by weighted chance curves. Each special object
 * keeps its own next position and spacing. Every curve is read at progress, which is camera x
 * divided by maxMapLength and clamped to 0..1. Each placement raycasts down from y 5000 to find
 * the ground point.
 */
using UnityEngine;

public class SceneObjectsInstancer : MonoBehaviour
{
    public ObjectSettings[]        objects;
    public SpecialObjectSettings[] specialObjects;

    public int randomSeed = 5;

    public int maxMapLength = 5000;

    public float minRespawnDistance = 10f;
    public float maxRespawnDistance = 30f;
    public AnimationCurve distanceDecreaseCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, .2f));

    public float minDistanceFromPlayer = 50f;

    private Transform player;
    private float lastPosition;

    private float specialObj_nextPosition;
    private float nextDistance;

    private int currentRandomSeed;

    private void Start()
    {
        currentRandomSeed = randomSeed;
        player = Camera.main.transform;

        UpdateNextDistance();
        // The first regular spawn point lies one random gap ahead of the camera, and then the gap
        // after it is drawn.
        lastPosition = player.position.x + nextDistance;

        UpdateNextDistance();

        foreach(SpecialObjectSettings obj in specialObjects) {
            obj.nextPosition = player.position.x;
            UpdateSpecialObjNextPos(obj);
        }
    }

    private void Update()
    {
        float fakeScore = Mathf.Clamp01(player.position.x / maxMapLength);

        // A spawn happens once the camera's look-ahead of minDistanceFromPlayer passes the next
        // point. At most one regular object spawns per frame.
        if(player.position.x + minDistanceFromPlayer > lastPosition + nextDistance) {
            lastPosition += nextDistance;
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(lastPosition, 5000f), Vector2.down);

            float totalChance = 0f;
            foreach(ObjectSettings obj in objects)
                totalChance += obj.chance.Evaluate(fakeScore);

            // Weighted pick example: weights 0.2 and 0.6 give a total of 0.8. A draw of 0.5 is
            // past 0.2 but within 0.8, so the second prefab is chosen.
            float randomChance = RandomRange(0f, totalChance);
            float rangeforRadomChance = 0f;
            foreach(ObjectSettings obj in objects) {
                rangeforRadomChance += obj.chance.Evaluate(fakeScore);
                if(randomChance <= rangeforRadomChance) {
                    Instantiate(obj.prefab, hit.point, Quaternion.identity);
                    break;
                }
            }

            UpdateNextDistance();
        }

        foreach(SpecialObjectSettings obj in specialObjects) {
            // Each special object spawns at most once per frame and then moves its next position
            // forward.
            if(player.position.x + minDistanceFromPlayer >= obj.nextPosition) {
                RaycastHit2D hit = Physics2D.Raycast(new Vector2(obj.nextPosition, 5000f), Vector2.down);
                Instantiate(obj.prefab, hit.point, Quaternion.identity);
                UpdateSpecialObjNextPos(obj);
            }
        }
    }

    private void UpdateSpecialObjNextPos(SpecialObjectSettings obj)
    {
        float fakeScore = Mathf.Clamp01(player.position.x / maxMapLength);
        // The gap is spaceBetween * (1 + curve). With the defaults this is 30 * 1.1 = 33 at
        // progress 0 and 60 at progress 1.
        obj.nextPosition += obj.spaceBetween + (obj.spaceIncreaseCurve.Evaluate(fakeScore) * obj.spaceBetween);
    }

    private void UpdateNextDistance()
    {
        // With the default curve, progress 0 gives gaps in 10..30 and progress 1 gives gaps in
        // 2..6, so objects grow denser further along the map.
        float distance = Mathf.Clamp01(distanceDecreaseCurve.Evaluate(Mathf.Clamp01(player.position.x / maxMapLength)));   // Pega a distance Curve no evaluate e passa o score entre 0 e a maxMapLength no clamp
        // A diferença entre os valores particulares aos do minRespawn e maxRespawn está no distance que regula de quanto em quanto eles mudam
        nextDistance = RandomRange(minRespawnDistance * distance, maxRespawnDistance * distance);
    }

    public float RandomRange(float min, float max)
    {
        // The global Random state is saved, reseeded with the next seed and then restored. This
        // keeps other users of Random unaffected and makes each call consume exactly one seed.
        Random.State state = Random.state;
        Random.InitState(currentRandomSeed);
        currentRandomSeed++;
        float r = Random.Range(min, max);
        Random.state = state;

        return r;
    }

    [System.Serializable]
    public class ObjectSettings
    {
        public GameObject prefab;
        public AnimationCurve chance = new AnimationCurve(new Keyframe(0f, .1f), new Keyframe(1f, 1f));
    }

    [System.Serializable]
    public class SpecialObjectSettings
    {
        public GameObject prefab;

        internal float nextPosition;
        public float spaceBetween = 30f;
        public AnimationCurve spaceIncreaseCurve = new AnimationCurve(new Keyframe(0f, .1f), new Keyframe(1f, 1f));
    }
}
