/*
 * Weapon base whose public Shot forwards to each subclass's OnShot.
 */
using UnityEngine;

public abstract class WeaponBehavior : MonoBehaviour
{
	public void Shot()
	{
		OnShot ();
	}

	protected abstract void OnShot ();
}
