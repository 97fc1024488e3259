/*
 * Lets the player pick a colour by clicking on a hue-and-brightness image, with a preview before
 * confirming. EnableMenu stores the callback and the colour to restore on cancel, then starts from
 * the image centre. OnClick moves the marker and samples PixelColorAt at the normalized click
 * point. Select or Cancel passes either the sampled colour or the original colour to the callback
 * and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSelectionMenu : MonoBehaviour 
{
	public delegate void OnColorSelected(Color color);

	public RectTransform colorsImage;
	public RectTransform circleImage;
	public Image previewImage;

	private OnColorSelected onColorSelected;

	private Color currentColor;
	private Color previousColor;

	public void EnableMenu(Color beginColor, OnColorSelected onColorSelectedHandle)
	{
		onColorSelected = onColorSelectedHandle;

		previousColor = beginColor;

		currentColor = PixelColorAt(Vector2.one / 2);
		previewImage.color = currentColor;
		circleImage.localPosition = Vector3.zero;

		gameObject.SetActive(true);
	}

	public void Select()
	{
		onColorSelected(currentColor);
		gameObject.SetActive(false);
	}

	public void Cancel()
	{
		// Cancel still calls the callback, passing back the colour the menu was opened with.
		onColorSelected(previousColor);
		gameObject.SetActive(false);
	}

	public void OnClick()
	{
		Vector3 point = Input.mousePosition;
		// The click becomes an offset from the image's position with the image's scale undone, and
		// is then clamped to the image's half size so the marker stays inside it.
		point -= colorsImage.position;

		point.x /= colorsImage.lossyScale.x;
		point.y /= colorsImage.lossyScale.y;

		Vector2 halfImageSize = colorsImage.sizeDelta / 2;

		if(point.x > halfImageSize.x)
			point.x = halfImageSize.x;
		
		if(point.x < -halfImageSize.x)
			point.x = -halfImageSize.x;
		
		if(point.y > halfImageSize.y)
			point.y = halfImageSize.y;
		
		if(point.y < -halfImageSize.y)
			point.y = -halfImageSize.y;

		point.z = 0;

		circleImage.localPosition = point;

		// The offset is mapped to 0..1 on each axis, so with a width of 200, x = -100 gives 0 and
		// x = 100 gives 1.
		point.x = (point.x + halfImageSize.x) / colorsImage.sizeDelta.x;
		point.y = (point.y + halfImageSize.y) / colorsImage.sizeDelta.y;

		currentColor = PixelColorAt(new Vector2(point.x, point.y));
		previewImage.color = currentColor;
	}

	public static Color PixelColorAt(Vector2 point)     //point: 0-1 normalized
	{
		// The hue band covers x from 0 to 0.95, and n ≈ 0.317 is one third of it; x above 0.95
		// gives grey.
		float n = 1.0f / 3.0f * 0.95f;
		float s = n / 2;

		Color color = new Color();

		if(point.x <= 0.95f)
		{
			//red
			if(point.x < 0.95f / 2)
			{
				// Each channel stays at 1 within half of n of its peak and fades linearly to 0 at
				// a distance of n. For example, at x = 0 red is 1 while green and blue are 0, and
				// at x = n green is 1 while red and blue are 0.
				color.r = 1 - Mathf.Clamp(Mathf.Clamp01((point.x) / n) - 0.5f, 0, 0.5f) / 0.5f;
			}
			else
			{
				color.r = 1 - Mathf.Clamp(Mathf.Clamp01(Mathf.Abs(point.x - 1) / n) - 0.5f, 0, 0.5f) / 0.5f;
			}

			//green
			color.g = 1 - Mathf.Clamp(Mathf.Clamp01(Mathf.Abs(point.x - n) / n) - 0.5f, 0, 0.5f) / 0.5f;

			//blue
			color.b = 1 - Mathf.Clamp(Mathf.Clamp01(Mathf.Abs(point.x - n * 2) / n) - 0.5f, 0, 0.5f) / 0.5f;
		}
		else
		{
			color.r = 0.5f;
			color.g = 0.5f;
			color.b = 0.5f;
		}

		color.a = 1;
		//brillo
		if(point.y >= 0.5f)
		{
			color = Color.Lerp(color, Color.white, (point.y - 0.5f) / 0.5f);
		}
		else
		{
			color = Color.Lerp(Color.black, color, point.y / 0.5f);
		}

		return color;
	}
}
