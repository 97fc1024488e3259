/*
 * Drives a vehicle's wheel joints. Awake resolves each wheel's body and collider, FixedUpdate
 * presses every wheel downward, and motor and brake calls reach only motor wheels. An Invoke loop
 * that reschedules itself emits skid particles under slipping wheels. The speed and rpm getters
 * average over the motor wheels, and WheelsPrefab swaps the visual model on every wheel body.
 */
using UnityEngine;

public class WheelsBehavior : MonoBehaviour, ICustomizablePrefabs
{
	public Wheel[] wheels;
	public WheelsPrefab wheelsPrefab;
	public GameObject skidParticlePrefab;
	private ParticleSystem skidParticle;

	public float downForce = 100;
	/// <summary>
	/// Used only to time the first skid check (1/20 gives 0.05 s); Start then replaces it with the
	/// particle's own rate.
	/// </summary>
	private float emission = 20;

	void Awake ()
	{
		foreach (Wheel wheel in wheels) {
			wheel.Awake ();
		}
		wheelsPrefab.Awake (this);
	}

	void FixedUpdate ()
	{
		foreach (Wheel wheel in wheels) {
			wheel.rigidbody.AddForce (-transform.up * downForce);
		}
	}

	void Start()
	{
		Invoke ("EmitSkidParticles", 1 / emission);

		GameObject skidParticleObj = Instantiate (skidParticlePrefab);
		skidParticleObj.transform.SetParent (transform);
		skidParticle = skidParticleObj.GetComponent<ParticleSystem> ();
		// Later checks run at the particle's rate; for example, 40 per second gives 0.025 s
		// between checks.
		emission = skidParticle.emission.rate.constantMax;
	}

	void Update()
	{
	}

	void EmitSkidParticles()
	{
		foreach (Wheel wheel in wheels) {
			if (Mathf.Abs (wheel.slip) > 1f) {
				// The ray starts just outside the bottom of the wheel's circle, so the wheel's own
				// collider is not the hit, and it looks 0.1 units down.
				RaycastHit2D hit = Physics2D.Raycast (wheel.collider.transform.position - transform.up * (wheel.wheelRadius + 0.0001f), -transform.up, 0.1f);
				if (hit.collider != null) {
					skidParticle.transform.position = hit.point;
					skidParticle.transform.forward = transform.up;
					skidParticle.Emit (1);
				}
			}
		}
		Invoke ("EmitSkidParticles", 1 / emission);
	}


	public void ApplyMotorTorque (JointMotor2D jointMotor)
	{
		foreach (Wheel wheel in wheels) {
			wheel.ApplyMotorTorque (jointMotor);
		}
	}

	public void ApplyBrakeTorque (float torque)
	{
		foreach (Wheel wheel in wheels) {
			wheel.ApplyBrakeTorque (torque);
		}
	}
		
	public CustomizablePrefab[] GetParts ()
	{
		CustomizablePrefab[] parts = new CustomizablePrefab[1]{ wheelsPrefab };
		return parts;
	}

	public float GetWheelsSpeed()
	{
		float speed = 0;
		int motorWheels = 0;
		foreach (Wheel wheel in wheels) {
			if (wheel.motor) {
				// Multiplies rpm by 60 and by the circumference, then divides by 1000: 100 rpm
				// with radius 0.5 gives 100*60*3.14/1000 ≈ 18.8.
				speed += (wheel.rpm * 60) * (wheel.wheelRadius*Mathf.PI*2) / 1000;
				motorWheels++;
			}
		}
		// Max(1, …) returns 0 instead of dividing by zero when no wheel has a motor.
		return speed / Mathf.Max(1, motorWheels);
	}

	public int GetWheelsRpm()
	{
		int rpm = 0;
		int motorWheels = 0;
		foreach (Wheel wheel in wheels) {
			if (wheel.motor) { 
				rpm += wheel.rpm;
				motorWheels++;
			}
		}
		// The integer average truncates: 100 and 101 rpm give 100.
		return rpm / Mathf.Max(1, motorWheels);
	}

	public bool OnTheGround()
	{
		foreach(Wheel wheel in wheels)
		{
			if(wheel.collider.IsTouchingLayers()){
				return true;
			}
		}
		return false;
	}


	[System.Serializable]
	public class Wheel
	{
		public enum BrakeTypes
		{
			NormalBrake,
			HandBrake
		}

		public WheelJoint2D wheelJoint;
		internal Rigidbody2D rigidbody;
		internal CircleCollider2D collider;
		public bool motor;
		public bool offRoad;
		public bool physicsMaterialInstanced;

		public int rpm {
			get {
				// angularVelocity is in degrees per second; dividing by 6 (360 per turn, 60 s per
				// minute) gives rpm, so 720 deg/s becomes 120.
				return Mathf.RoundToInt (rigidbody.angularVelocity / 6);
			}
		}

		public float slip {
			get {
				if (!collider.IsTouchingLayers ()) {
					return 0;
				}
				float speed = rigidbody.velocity.magnitude;
				float wheelVelocity = rigidbody.angularVelocity * Mathf.Deg2Rad * wheelRadius;
				float s = wheelVelocity / speed;
				// s is surface speed divided by body speed, so pure rolling (|s| = 1) gives 0.
				// Surface speed 12 at body speed 4 gives 3 - 1 = 2, which is past the skid
				// threshold of 1.
				return s - Mathf.Sign(s);
			}
		}

		public float wheelRadius
		{
			// Uses the larger local scale axis: radius 0.5 at scale (1.2, 1) gives 0.6.
			get { return collider.radius * Mathf.Max(collider.transform.localScale.x, collider.transform.localScale.y); }
		}

		internal void Awake ()
		{
			rigidbody = wheelJoint.connectedBody;
			collider = rigidbody.GetComponent<CircleCollider2D> ();
			// Non-motor wheels keep the motor off and roll freely.
			wheelJoint.useMotor = motor;
		}

		public void ApplyMotorTorque (JointMotor2D jointMotor)
		{
			if (!motor)
				return;
			
			wheelJoint.useMotor = true;
			
			//check if wheels are spinning wrong way to stop flat spots
			float direction = Mathf.Sign(jointMotor.motorSpeed);
			if( jointMotor.motorSpeed != 0f ){
				// For example, a requested speed of -500 while the wheel turns at +200 deg/s holds
				// it at speed 0 with 2000 torque.
				if( direction < 0f && rigidbody.angularVelocity > 90f || direction > 0f && rigidbody.angularVelocity < -90f){
					jointMotor.motorSpeed = 0;
					jointMotor.maxMotorTorque = 2000;
				}
			}
			 
			wheelJoint.motor = jointMotor;
		}

		public void ApplyBrakeTorque (float torque)
		{
			if (!motor)
				return;
			
			// A motor with speed 0 resists rotation with up to the given torque; useMotor is
			// already on for motor wheels from Awake.
			wheelJoint.motor = new JointMotor2D () {  maxMotorTorque = torque};
		}

		public void SetFriction(float friction)
		{
			if (!physicsMaterialInstanced) {
				// The shared material is cloned on first use so that friction changes affect only
				// this collider.
				collider.sharedMaterial = Object.Instantiate (collider.sharedMaterial);
				physicsMaterialInstanced = true;
			}
			collider.sharedMaterial.friction = friction;
		}
	}

	[System.Serializable]
	public class WheelsPrefab : CustomizablePrefab
	{
		WheelsBehavior wheelsBehavior;

		internal void Awake(WheelsBehavior wheelsBehavior)
		{
			this.wheelsBehavior = wheelsBehavior;
		}

		/// <summary>
		/// Unlike VehicleParts, index 0 is the first prefab and there is no same-index early
		/// return, so every call rebuilds the model on each wheel.
		/// </summary>
		public override void SetPrefab (int newPrefab)
		{
			foreach (Wheel wheel in wheelsBehavior.wheels) {
				Transform rTransform = wheel.wheelJoint.connectedBody.transform;

				// The old children are collected before the new model is created, so the new model
				// is not among those destroyed.
				Transform[] children = new Transform[rTransform.childCount];
				for (int i = 0; i < children.Length; i++) {
					children [i] = rTransform.GetChild (i);
				}

				for (int i = 0; i < children.Length; i++) {
					Destroy (children [i].gameObject);	
				}

				Transform instance = (Instantiate (prefabs.prefabs [newPrefab].prefab, rTransform.position, Quaternion.identity) as GameObject).transform;
				instance.SetParent (rTransform);
				// Local scale is set to one so the model takes on the wheel body's scale.
				instance.localScale = Vector3.one;
			}
			m_currentPrefab = newPrefab;
		}

		public override int PrefabsCount ()
		{
			return prefabs.prefabs.Length;
		}
	}
}
