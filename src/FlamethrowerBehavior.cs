/*
 * Flame weapon whose strength ramps up and down smoothly. Each OnShot call damages and pushes the
 * nearest collider in a forward cone, scaled by currentForce, and keeps FlameEnabled on for 0.1 s.
 * Update eases currentForce toward 1 while enabled and toward 0 otherwise, and that value drives
 * the particle emission and the sound volume. Calls must keep arriving within 0.1 s of each other
 * to sustain the flame.
 */
using UnityEngine;

public class FlamethrowerBehavior : WeaponBehavior
{
	public float damageOverTime = 30;
	public float pushForce = 10000;
	public int flameEmissionRate = 50;
	public float flameEmmisionLerp = 0.2f;

	public float reachDistance = 7;
	public float angleLimit = 30;

	public ParticleSystem flameParticle;
	public Transform center;
	public AudioSource flameSound;

	bool FlameEnabled;
	float currentForce;

	#region implemented abstract members of WeaponBehavior

	protected override void OnShot ()
	{
		// The circle sits half the reach ahead with half the reach as its radius, so it spans from
		// the nozzle out to reachDistance along center.right.
		Collider2D[] colliders = Physics2D.OverlapCircleAll (center.position + center.right * (reachDistance / 2), reachDistance / 2, 2048);
		Collider2D target = null;
		float targetDist = 0;

		foreach (Collider2D collider in colliders) {
			float dist = Vector2.Distance (center.position, collider.transform.position);
			if (target == null || dist < targetDist) {
				float angle = Vector2.Angle (center.right, collider.transform.position - center.position);
				if (angle < angleLimit) {
					target = collider;
					targetDist = dist;
				}
			}
		}

		if (target != null) {
			Rigidbody2D body = target.attachedRigidbody;
			if (body != null) {

				// Damage is a per-second rate times frame time, so it grows with the ramp:
				// currentForce 0.5 at 60 fps with 30 damageOverTime gives 0.25 per call.
				body.gameObject.SendMessage ("ApplyDamage", currentForce * damageOverTime * Time.deltaTime, SendMessageOptions.RequireReceiver);
				body.AddForce ((body.transform.position - center.position).normalized * currentForce * pushForce * Time.fixedDeltaTime, ForceMode2D.Impulse);
			}
		}
			
		FlameEnabled = true;
		CancelInvoke ();
		Invoke ("DisableFlameParticle", 0.1f);
	}

	#endregion

	void Start ()
	{

	}

	void Update ()
	{
		float target = 0;
		if (FlameEnabled)
			target = 1;
		// With flameEmmisionLerp 0.2 at 60 fps, each frame closes about 8% of the remaining gap to
		// the target.
		currentForce = Mathf.Lerp (currentForce, target, Time.deltaTime / flameEmmisionLerp);

		ParticleSystem.EmissionModule emission = flameParticle.emission;
		emission.rateOverTime = new ParticleSystem.MinMaxCurve (currentForce * flameEmissionRate);
		flameSound.volume = currentForce;
	}

	void DisableFlameParticle()
	{
		FlameEnabled = false;
	}
}
