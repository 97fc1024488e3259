/*
 * Builds a row of icon buttons each time the menu is enabled, while subclasses supply the button
 * tags and handle clicks. OnEnable destroys the previous buttons, asks GetButtons for tags and
 * lays the new buttons out from startPosition. It wires each button to OnButtonClick with its tag
 * and sets an icon looked up by that tag. AfterInstanceButtons then lets a subclass adjust the new
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public abstract class GenericMenuBase : MonoBehaviour 
{
	[Serializable]
	public class ButtonsPosition
	{
		public Vector2 startPosition;
		public int spaceBetweenThem;
	}

	protected class GUIButton
	{
		public Sprite icon;
	}

	public GameObject buttonPefrab;
	public RectTransform buttonsParent;
	public ButtonsPosition buttonsLocation;

	protected RectTransform[] buttonsInstanced;

	protected abstract string[] GetButtons();

	protected abstract void OnButtonClick(string tag);

	void OnEnable()
	{
		// Buttons from the last enable are destroyed first, so re-enabling the menu does not stack
		// duplicates.
		if(buttonsInstanced != null)
		{
			foreach(RectTransform buttonInstance in buttonsInstanced)
				Destroy(buttonInstance.gameObject);
		}

		string[] buttons = GetButtons();

		buttonsInstanced = new RectTransform[buttons.Length];

		for(int i = 0; i < buttons.Length; i++)
		{
			RectTransform button = Instantiate(buttonPefrab).GetComponent<RectTransform>();
			button.SetParent(buttonsParent);
			button.localScale = Vector3.one;
			button.anchoredPosition = Vector2.one;

			// Buttons step leftward, so with a start x of 300 and spacing of 80, the third button
			// (i = 2) sits at x 140.
			button.anchoredPosition3D = new Vector2(
				buttonsLocation.startPosition.x - i * buttonsLocation.spaceBetweenThem,
				buttonsLocation.startPosition.y);

			// The tag is copied into a local for each pass, so each listener captures its own tag
			// rather than the shared loop index.
			string tag = buttons[i];

			button.GetComponent<Button>().onClick.AddListener(() => 
				{
					OnButtonClick(tag);
				});

			button.GetChild(0).GetComponent<Image>().sprite = GameManager.Icons.GetIcon(tag);

			buttonsInstanced[i] = button;
		}

		AfterInstanceButtons();
	}

	protected virtual void AfterInstanceButtons()
	{

	}
}
