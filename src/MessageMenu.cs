/*
 * Shows a title and description dialog and runs a callback when Ok is pressed. The two-argument
 * Enable passes an empty callback, so Ok can always invoke the handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageMenu : MonoBehaviour {
	public delegate void OnOk();

	public Text title;
	public Text description;

	private OnOk onOkHandle;

	public void Enable(string title, string description) {
		Enable(title, description, () => { });
	}

	public void Enable(string title, string description, OnOk onOkHandle) {
		gameObject.SetActive(true);
		this.title.text = title;
		this.description.text = description;
		this.onOkHandle = onOkHandle;
	}

	/// <summary>
	/// Hiding before calling the handler lets it reopen the dialog with new text without being
	/// hidden again.
	/// </summary>
	public void Ok() {
		gameObject.SetActive(false);
		onOkHandle();
	}
}
