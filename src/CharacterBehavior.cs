/*
 * Replaces the character with a ragdoll that inherits its velocity once a collision's relative
 * speed reaches masCollisionForce, then destroys the original.
 */
using UnityEngine;

public class CharacterBehavior : MonoBehaviour 
{
	public new Rigidbody2D rigidbody;
	public GameObject ragdollPrefab;
	public Collider2D mainCollider;

	public float masCollisionForce = 10;


	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.relativeVelocity.magnitude >= masCollisionForce)
		{
			RagdollController.InstanceRagdoll(transform, ragdollPrefab, rigidbody.velocity);
			Destroy(gameObject);
		}
	}
}
