/*
 * Vehicle particle effects that run in one of two modes. Damages starts smoke and then fire as the
 * root LandVehicleBehavior's currentDamages rises. Acceleration scales the prefabs' original
 * colours by motorSpeed and uses nitroColor for the fire while nitro is on. Start spawns both
 * particles as children and records their starting colours, which Update then depends on.
 */
using UnityEngine;

public class VehicleEffects : MonoBehaviour
{
	public enum EffectType
	{
		Damages, Acceleration
	}

	public EffectType type;
	public GameObject smokeParticlePrefab;
	private ParticleSystem smokeParticle;
	public GameObject fireParticlePrefab;
	private ParticleSystem fireParticle;
	public Color nitroColor = new Color(0, 0.5f, 1);

	LandVehicleBehavior vehicle;
	Color smokeColor;
	Color fireColor;

	// Use this for initialization
	void Start ()
	{
		vehicle = transform.root.GetComponent<LandVehicleBehavior> ();

		smokeParticle = InstantiateParticle (smokeParticlePrefab);
		fireParticle = InstantiateParticle (fireParticlePrefab);
		smokeColor = smokeParticle.startColor;
		// The starting colours are saved so that Acceleration mode scales from the prefab colours
		// rather than compounding frame after frame.
		fireColor = fireParticle.startColor;
	}

	ParticleSystem InstantiateParticle(GameObject prefab)
	{
		GameObject obj = Instantiate (prefab, transform.position, transform.rotation);
		obj.transform.SetParent (transform);
		ParticleSystem particle = obj.GetComponent<ParticleSystem> ();
		if (particle.playOnAwake) {
			particle.Play();
		}
		return particle;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (type == EffectType.Damages) {
			if (vehicle.currentDamages >= 0.5f) {
				if (!smokeParticle.isPlaying) {
					smokeParticle.Play ();
				}
				// Smoke goes from transparent at 0.5 damage to opaque black at 1.0; a damage of
				// 0.75 gives alpha 0.5.
				smokeParticle.startColor = Color.black * ((vehicle.currentDamages - 0.5f) / 0.5f);
			}
			if (vehicle.currentDamages >= 0.9f && !fireParticle.isPlaying) {
				fireParticle.Play ();
			}
		} else {
			float motorSpeed = vehicle.motorSpeed;
			smokeParticle.startColor = smokeColor * motorSpeed;
			fireParticle.startColor = (vehicle.usingNitro ? nitroColor : fireColor) * motorSpeed;
		}
	}
}
