/*
 * Drives a chainsaw weapon's sound and its damage and push on touching bodies from one smoothed
 * force level. Each shot turns the chain on and schedules it to switch off 0.1 s later. Update
 * eases currentForce toward 1 while the chain is on and toward 0.1 otherwise, and derives volume
 * and pitch from it, plus a short stutter after each trigger enter. OnTriggerStay2D scales both
 * damage and impulse by the same currentForce, so an idle chain still does a tenth of its full
 * effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChainsawBehavior : WeaponBehavior
{
    public AudioSource sound;
    public float damageOverTime = 3f;
    public float pushForce = 10000f;

    public float lerp = .2f;

    public float minPitch = .5f;
    public float minVolume = .3f;

    private bool chainEnabled;

    private float currentForce;
    private float currentSoundVolume;
    
    private float LastHitTime;

    protected override void OnShot()
    {
        chainEnabled = true;

        // Dropping the pending DisableChain from the previous shot means the chain only switches
        // off 0.1 s after the last shot, so repeated shots keep it running.
        CancelInvoke();
        Invoke("DisableChain", .1f);
    }

    private void Awake()
    {
    }

    private void Start()
    {
        if(SceneManager.GetActiveScene().name == "vehicle_garage")
            sound.Stop();
    }

    private void Update()
    {
        float desirableForce = .1f;
        if(chainEnabled) {
            desirableForce = 1f;
        }

        // Dividing by lerp makes a smaller lerp ease faster: with lerp 0.2 at 60 fps each frame
        // moves about 8% of the remaining gap.
        currentForce = Mathf.Lerp(currentForce, desirableForce, Time.deltaTime / lerp);

        float hitStutter = Time.time - LastHitTime;
        // For 0.2 s after a hit, hitStutter oscillates between 0 and 0.1 to add a stutter to volume
        // and pitch.
        if(hitStutter <= .2f)
            hitStutter = Mathf.PingPong(hitStutter, .1f);
        else
            hitStutter = 0f;

        float delta = 1f - minVolume;
        // Example with minVolume 0.3: delta is 0.7, so full force with no stutter targets 0.3 +
        // 0.56 = 0.86, and the 0.1 stutter peak adds at most 0.014 more.
        float currentVolume = (minVolume + (delta * .8f * currentForce) + (delta * .2f * hitStutter));
        sound.volume = Mathf.Lerp(sound.volume, currentVolume, Time.deltaTime / lerp);

        delta = 1 - minPitch;
        float currentPitch = (minPitch + (delta * .8f * currentForce) + (delta * .2f * hitStutter));
        sound.pitch = Mathf.Lerp(sound.pitch, currentPitch, Time.deltaTime / lerp);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        LastHitTime = Time.time;
    }

    private void OnTriggerStay2D(Collider2D collider)
    {
        // Colliders without a rigidbody, such as the ground, are left alone.
        if(collider.attachedRigidbody == null)
            return;
        GameObject collisionObject = collider.attachedRigidbody.gameObject;
        if(collisionObject.layer == 11) {
            Rigidbody2D rigidbody = collider.attachedRigidbody;
            // Damage per physics step is currentForce * damageOverTime * step, which is about 3
            // per second at full force with the default value. RequireReceiver reports an error if
            // the body has no ApplyDamage receiver.
            rigidbody.gameObject.SendMessage("ApplyDamage", (currentForce * damageOverTime * Time.deltaTime), SendMessageOptions.RequireReceiver);
            // The impulse points from the chainsaw toward the body's position and is scaled by the
            // fixed step, so the push per second does not depend on the physics rate.
            rigidbody.AddForce((rigidbody.transform.position - transform.position).normalized * currentForce * pushForce * Time.fixedDeltaTime, ForceMode2D.Impulse);
        }
    }
    
    private void DisableChain()
    {
        chainEnabled = false;
    }
}
