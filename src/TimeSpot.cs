/*
 * Runs once, on the first touch by a rigidbody on layer 8. It resets the controller's timer, plays
 * its sound, fades its graphics over fadeLength and then destroys its root object.
 */
using UnityEngine;

public class TimeSpot : MonoBehaviour
{
	public AudioSource sound;
	public SpriteRenderer[] graphics;
	private bool triggered;
	private float triggeredTime;
	public float fadeLength = 1;
	/// <summary>
	/// Starting alphas; the fade scales these instead of jumping to 1.
	/// </summary>
	private float[] startGraphicsAlpha;

	void Start()
	{
		startGraphicsAlpha = new float[graphics.Length];
		for (int i = 0; i < graphics.Length; i++)
		{
			startGraphicsAlpha[i] = graphics[i].color.a;
		}
	}

	void Update()
	{
		if (triggered)
		{
			for (int i = 0; i < graphics.Length; i++)
			{
				Color c = graphics[i].color;
				// With fadeLength 1, the alpha is 75% of its start value 0.25 s after the trigger.
				c.a = startGraphicsAlpha[i] * (1 - Mathf.Clamp01((Time.time - triggeredTime) / fadeLength));
				graphics[i].color = c;
			}
		}
	}

	private void DestroyObject()
	{
		// Removes the whole hierarchy from the top, not just this object.
		Destroy(transform.root.gameObject);
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		// Only rigidbodies on layer 8 trigger it.
		if (triggered || collision.attachedRigidbody == null || collision.attachedRigidbody.gameObject.layer != 8)
		{
			return;
		}
		triggered = true;
		triggeredTime = Time.time;
		LandVehicleControllerUI.ResetTime();
		if (sound != null)
		{
			sound.Play();
		}
		// Destroys 0.1 s after the fade ends, so the last frame of the fade is shown.
		Invoke("DestroyObject", fadeLength + 0.1f);
	}
}
