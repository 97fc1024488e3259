/*
 * An asset holding tag-to-colour pairs that ColourSchemeManager applies to UI graphics.
 */
using UnityEngine;

public class ColourScheme : ScriptableObject 
{
	public ColourSchemeManager.ColorGroup[] colorGroups;	
}
