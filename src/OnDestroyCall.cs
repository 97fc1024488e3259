/*
 * When destroyed, calls the assigned delegate with its GameObject; the delegate must be set before
 * then.
 */
using UnityEngine;

public class OnDestroyCall : MonoBehaviour
{
	public delegate void MethodToCall(GameObject vehicle);
	public MethodToCall onDestroyCall;

	private void OnDestroy()
	{
		onDestroyCall(gameObject);
	}
}
