/*
 * Recolours the UI graphics under this object using a colour scheme chosen in Awake. A scheme is
 * chosen only when the pro_user key exists, either from the saved current_colour_scheme index or
 * from the default. Without a scheme, UpdateColors does nothing.
 */
using UnityEngine;
using System;

[AddComponentMenu("UI/Others/Colors Scheme")]

public class ColourSchemeManager : MonoBehaviour
{
	[Serializable]
	public class ColorGroup
	{
		public string graphicTag = "ui_button";
		public Color color = Color.white;
	}

	private ColourScheme colourScheme;

	void Awake()
	{
		if(PlayerPrefs.HasKey("pro_user"))
		{
			if(PlayerPrefs.HasKey("current_colour_scheme"))
			{
				colourScheme = GameManager.MainSettings.colourSchemes[PlayerPrefs.GetInt("current_colour_scheme")];
			}
			else
			{
				colourScheme = GameManager.MainSettings.defaultColourScheme;
			}
		}

		UpdateColors();
	}

	public void UpdateColors()
	{
		if(colourScheme == null)
		{
			return;
		}

		// Inactive graphics are included, so hidden panels are recoloured too.
		UnityEngine.UI.Graphic[] graphics = GetComponentsInChildren<UnityEngine.UI.Graphic>(true);

		foreach(UnityEngine.UI.Graphic graphic in graphics)
		{
			foreach(ColorGroup group in colourScheme.colorGroups)
			{
				// The first group with a matching tag wins, so later groups with the same tag are
				// ignored.
				if(graphic.tag == group.graphicTag)
				{
					graphic.color = group.color;
					break;
				}
			}
		}
	}
}
