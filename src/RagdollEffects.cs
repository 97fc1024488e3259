/*
 * When a joint breaks, spawns two blood effects at the joint's connected body, one parented to
 * that part and one to this object. It then plays the break sound and the coin sound and awards
 * rewardCoins.
 */
using UnityEngine;

public class RagdollEffects : MonoBehaviour 
{
	public GameObject bloodPrefab;

	public string brokenSoundTag;

	public int rewardCoins;

	void OnJointBreak2D(Joint2D brokenJoint)
	{
		GameObject blood;
		Transform brokenPart = brokenJoint.connectedBody.transform;

		blood = Instantiate(bloodPrefab, brokenPart.position, brokenPart.rotation);
		blood.transform.SetParent(brokenPart);

		blood = Instantiate(bloodPrefab, brokenPart.position, brokenPart.rotation);
		blood.transform.SetParent(transform);

		ComponentSingleton<GameSoundsManager>.instance.PlaySound(brokenSoundTag);
		ComponentSingleton<GameSoundsManager>.instance.PlaySound("coins_collect");

		GameManager.Money.AddMoney(rewardCoins);
	}
}
