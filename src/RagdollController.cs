/*
 * Spawns and prepares physics ragdolls. InstanceRagdoll creates one from a prefab at a character's
 * position, gives every body the character's velocity and poses each body like the character's
 * child of the same name. Awake can set uniform joint break limits and stops the ragdoll's
 * colliders from hitting one another.
 */
using UnityEngine;
using System.Collections;

public class RagdollController : MonoBehaviour 
{
	public bool ajustBreakForces = false;
	public float breakForce = 0;
	public float breakTorque = 0;

	void Awake()
	{
		if(ajustBreakForces)
		{
			Joint2D[] joints = GetComponentsInChildren<Joint2D>();

			foreach(Joint2D joint in joints)
			{
				joint.breakForce = breakForce;
				joint.breakTorque = breakTorque;
			}
		}
			

		// Every pair of colliders, inactive ones included, ignores collisions, so the ragdoll's
		// own parts never collide with each other; n colliders take n × n calls.
		Collider2D[] colliders = GetComponentsInChildren<Collider2D>(true);

		foreach(Collider2D collider1 in colliders)
		{
			foreach(Collider2D collider2 in colliders)
			{
				Physics2D.IgnoreCollision(collider1, collider2);
			}
		}
	}

	void OnJointBreak(float force)
	{
		Debug.Log("jointBreak");
	}

	public static GameObject InstanceRagdoll(Transform parentCharacter, GameObject ragdollPrefab, Vector2 parentVelocity)
	{
		GameObject ragdoll = Instantiate(ragdollPrefab, parentCharacter.position, parentCharacter.rotation);
		Rigidbody2D[] bodies = ragdoll.GetComponentsInChildren<Rigidbody2D>();
		Hashtable bodyTable = new Hashtable();

		foreach(Rigidbody2D body in bodies)
		{
			body.velocity = parentVelocity;
			// Bodies are keyed by GameObject name, so names must be unique within the prefab,
			// because Hashtable.Add throws on a duplicate key.
			bodyTable.Add(body.name, body.transform);
		}

		Transform[] parentChildren = parentCharacter.GetComponentsInChildren<Transform>();

		foreach(Transform child in parentChildren)
		{
			// Only children whose names match a body are copied; other children are skipped.
			if(bodyTable.ContainsKey(child.name))
			{
				Transform body = bodyTable[child.name] as Transform;

				body.position = child.position;
				body.rotation = child.rotation;
			}
		}

		return ragdoll;
	}
}
