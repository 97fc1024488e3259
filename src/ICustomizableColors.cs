using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Interface created to control the color changing of its parts
/// </summary>
public interface ICustomizableColors
{
	Dictionary<string, Sprite> GetParts ();
}
