/*
 * Tints exhaust particles each frame by the root LandVehicleBehavior's motorSpeed, using the nitro
 * colour for the fire particles while nitro is on.
 */
using UnityEngine;

public class VehicleAccelerationEffect : MonoBehaviour
{
	public ParticleSystem[] smokeParticles;
	public ParticleSystem[] fireParticles;
	public Color smokeColor = Color.black;
	public Color fireColor = Color.red;
	public Color nitroColor = Color.blue;

	LandVehicleBehavior vehicle;

	// Use this for initialization
	void Start ()
	{
		vehicle = transform.root.GetComponent<LandVehicleBehavior> ();
	}
	
	// Update is called once per frame
	void Update ()
	{

		float motorSpeed = vehicle.motorSpeed;

		foreach (ParticleSystem particle in smokeParticles) {
			// Scaling a Color also scales its alpha: black (0,0,0,1) at motorSpeed 0.5 becomes
			// half-transparent black.
			particle.startColor = smokeColor * motorSpeed;
		}
	
		if (fireParticles.Length > 0) {
			bool usingNitro = vehicle.usingNitro;
			foreach (ParticleSystem particle in fireParticles) {
				particle.startColor = (usingNitro ? nitroColor : fireColor) * motorSpeed;
			}
		}
	}
}
