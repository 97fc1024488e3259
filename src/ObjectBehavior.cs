/*
 * Makes an object breakable. Collision speed and ApplyDamage add to its damage, and the threshold
 * grows with the object's x position. Once that threshold is reached, DestroyIt runs 0.04 s later:
 * it plays a sound, pays coins, spawns the broken version moving at the same velocity and removes
 * the original.
 */
using UnityEngine;

public class ObjectBehavior : MonoBehaviour
{
	public Rigidbody2D rigidbody;
	public GameObject brokenPrefab;
	public string brokenSoundTag;
	public int rewardCoins;
	private float currentDammage;
	private float limitDamage;
	private Vector2 velocity;
	private Vector2 force;
	public float minDammage = 10;
	public float maxDammage = 100;
	public float maxDamageAt = 5000;
	private bool broken;

	void Awake()
	{
		// Lerp clamps t to 0..1. With the defaults, x = 2500 gives 55, x ≤ 0 gives 10 and x ≥ 5000
		// gives 100.
		limitDamage = Mathf.Lerp(minDammage, maxDammage, transform.position.x / maxDamageAt);
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		currentDammage += collision.relativeVelocity.magnitude;
		CheckLife();
	}

	public void ApplyDamage(float value)
	{
		currentDammage += value;
		CheckLife();
	}

	private void CheckLife()
	{
		if (broken)
		{
			return;
		}
		if (currentDammage >= limitDamage)
		{
			Invoke("DestroyIt", 0.04f);
			// The flag stops hits during the 0.04 s delay from queueing DestroyIt again.
			broken = true;
		}
	}

	private void DestroyIt()
	{
		ComponentSingleton<GameSoundsManager>.instance.PlaySound(brokenSoundTag);
		GameManager.Money.AddMoney(rewardCoins);
		// This adds the coin reward, not a count of objects.
		GameValues.objectsBroken += rewardCoins;
		GameObject brokenObject = Instantiate(brokenPrefab, transform.position, transform.rotation);
		Rigidbody2D[] rigidbodys = brokenObject.GetComponentsInChildren<Rigidbody2D>();
		foreach (Rigidbody2D r in rigidbodys)
		{
			r.velocity = rigidbody.velocity;
		}
		Destroy(gameObject);
	}
}
