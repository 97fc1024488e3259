/*
 * Destroys whatever enters its trigger. Direct children that have a Collider2D are detached first,
 * so they stay in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneObjectsDestructor : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
	{
		int childs = other.transform.childCount;
		List<Transform> havePhysics = new List<Transform>();
		for (int i = 0; i < childs; i++)
		{
			Transform t = other.transform.GetChild(i);
			if (t.GetComponent<Collider2D>() != null)
			{
				havePhysics.Add(t);
			}
		}
		foreach (Transform h in havePhysics)
		{
			// Detaching has to happen before Destroy, because destroying a parent also destroys
			// its children.
			h.parent = null;
		}
		Destroy(other.gameObject);
	}
}
