/*
 * Handles a gasoline or nitro pickup. When a collider enters its trigger, it refills the shared
 * vehicle and removes its own collider so it stops triggering. It then floats up and fades out
 * over destructionTime before destroying itself. The vehicle is looked up once from
 * VehicleSelection and shared by all pickups through the static field.
 */
using UnityEngine;

public class VehicleValueRestore : MonoBehaviour
{

    public static LandVehicleBehavior vehicle;

    public RestoreType value;

    public Collider2D collider;
    public SpriteRenderer[] sprites;

    public float destructionTime = 2f;
    private bool destruct;
    private float startTime;

    void Start()
    {
        if(vehicle == null) {
            vehicle = VehicleSelection.instance.GetComponent<LandVehicleBehavior>();
        }
    }

    void Update()
    {
        if(destruct) {
            transform.position += Vector3.up * Time.deltaTime / destructionTime;

            foreach(SpriteRenderer sprite in sprites) {
                // Alpha falls from 1 at pickup to 0 at destructionTime, when DestroyIt runs.
                sprite.color = new Color(1,1,1, 1f - ((Time.time - startTime) / destructionTime));
            }
        }
    }

    void DestroyIt()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Any collider entering the trigger causes the refill, and every type other than Gasoline
        // refills nitro.
        if(value == RestoreType.Gasoline) {
            vehicle.FillGasoline();
        }
        else {
            vehicle.FillNitro();
        }
        Destroy(collider);

        destruct = true;

        startTime = Time.time;

        Invoke("DestroyIt", destructionTime);
    }

    public enum RestoreType { Gasoline, Nitro };
}
