/*
 * Rotates a UI element in discrete steps of angleInterval degrees, completing one turn every speed
 * seconds, in the negative direction when clockwise is set.
 */
using UnityEngine;

public class LoadingIcon : MonoBehaviour {
	public bool clockwise = true;
	public float angleInterval = 45;
	public float speed = 1;

	RectTransform rectTransform;
	float time;

	void Start() {
		rectTransform = GetComponent<RectTransform>();
	}

	void Update() {
		time += Time.deltaTime/speed * (clockwise ? -1 : 1);
		Vector3 angle = rectTransform.localEulerAngles;
		angle.z = Mathf.Round(360 * time / angleInterval) * angleInterval;
		rectTransform.localEulerAngles = angle;
	}
}
