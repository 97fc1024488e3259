/*
 * Passes a wheel's collision impact speed to its vehicle as damage, but only for hits on layer 11.
 */
using UnityEngine;

public class WheelDamageReceiver : MonoBehaviour
{
	public LandVehicleBehavior vehicle;

	void OnCollisionEnter2D (Collision2D collision)
	{
		float impactVelocity = collision.relativeVelocity.magnitude;
		int obstacleLayer = 11;
		if (collision.collider.gameObject.layer == obstacleLayer) {
			vehicle.AddDamage (impactVelocity);
		}
	}
}
