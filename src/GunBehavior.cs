/*
 * Rate-limited hitscan gun. Each accepted OnShot picks the nearest collider inside a forward cone
 * within shotDistance, applies flat damage and an impulse to it, plays the sound and shows the
 * fire effect for 0.05 s.
 */
using UnityEngine;

public class GunBehavior : WeaponBehavior {
	public Transform fireEffect;
	public Transform center;
	public AudioSource sound;
	public bool automatic = false;

	public float damage = 30;
	public float shotDistance = 7;
	public float angleLimit = 30;
	public float fireRate = 30;
	float lastShotTime = 0;

	[Range(0, 90)]
	public float accuracy = 10;

	#region implemented abstract members of WeaponBehavior

	protected override void OnShot ()
	{
		// fireRate is shots per minute, so 30 gives a 2 s gap between accepted shots.
		if (Time.time < lastShotTime + 60 / fireRate)
			return;
		
		Collider2D[] colliders = Physics2D.OverlapCircleAll (center.position + center.right * (shotDistance / 2), shotDistance / 2, 2048);
		Collider2D target = null;
		float targetDist = 0;

		foreach (Collider2D collider in colliders) {
			float dist = Vector2.Distance (center.position, collider.transform.position);
			// Keeps the closest collider whose direction from center is less than angleLimit
			// degrees from center.right.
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
				body.gameObject.SendMessage ("ApplyDamage", damage, SendMessageOptions.RequireReceiver);
				// The impulse along the hit direction is damage times 50, so 30 damage pushes with
				// 1500.
				body.AddForce ((body.transform.position - center.position).normalized * damage * 50, ForceMode2D.Impulse);
			}
		}
			
		sound.PlayOneShot (sound.clip);

		// Cancels any pending hide so that the effect stays visible a full 0.05 s after this shot.
		CancelInvoke ("DisableFireEffect");
		fireEffect.gameObject.SetActive (true);
		Invoke ("DisableFireEffect", 0.05f);

		lastShotTime = Time.time;
		Debug.Log ("Weapon Shot");
	}

	void DisableFireEffect()
	{
		fireEffect.gameObject.SetActive (false);
	}

	#endregion

}
