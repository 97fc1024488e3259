/*
 * Destroys its GameObject timeToDestruct seconds after Start. When fadeSprites is set, it first
 * fades the sprites down from their starting alphas.
 */
using UnityEngine;

public class ObjectDestructor : MonoBehaviour
{
	public enum DestructionTypes
	{
		Time,
		Distance
	}

	public DestructionTypes destructionType;
	public float timeToDestruct = 2;
	public bool fadeSprites;
	public SpriteRenderer[] sprites;
	public float fadeStart = 1;
	private float[] spritesColorAlpha;
	private float startTime;

	private void Start()
	{
		if (fadeSprites)
		{
			// Keeps fadeStart between 0 and 90% of timeToDestruct.
			if (fadeStart >= timeToDestruct)
			{
				fadeStart = timeToDestruct * 0.9f;
			}
			if (fadeStart < 0)
			{
				fadeStart = 0;
			}
			if (sprites == null || sprites.Length == 0)
			{
				// With no sprites assigned, it fades every SpriteRenderer in its children.
				sprites = GetComponentsInChildren<SpriteRenderer>();
			}
			spritesColorAlpha = new float[sprites.Length];
			for (int i = 0; i < sprites.Length; i++)
			{
				spritesColorAlpha[i] = sprites[i].color.a;
			}
		}
		startTime = Time.time;
		Invoke("Destruct", timeToDestruct);
	}

	private void Update()
	{
		if (fadeSprites)
		{
			float time = Time.time - startTime;

			if (time < fadeStart) { return; }
			// Alpha reaches 0 at fadeStart + 0.9·(timeToDestruct − fadeStart). Example: with 2 and
			// 1, at 1.45 s fade = 1 − 0.45/0.9 = 0.5.
			float fade = 1 - (time - fadeStart) / ((timeToDestruct - fadeStart) * 0.9f);
			for (int i = 0; i < sprites.Length; i++)
			{
				// Skips sprites that were destroyed in the meantime.
				if (sprites[i] != null)
				{
					Color c = sprites[i].color;
					c.a = spritesColorAlpha[i] * fade;
					sprites[i].color = c;
				}
			}
		}
	}

	private void Destruct()
	{
		Destroy(this.gameObject);
	}
}
