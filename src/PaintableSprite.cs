/*
 * Holds a repaintable sprite. Its texture is read lazily from the current sprite, and SetTexture
 * swaps in a whole new sprite built from a given texture.
 */
using UnityEngine;

public class PaintableSprite : MonoBehaviour
{
	/// <summary>
	/// This field, not the GameObject tag, is the key VehicleSaver uses for the texture.
	/// </summary>
	public string tag;
	public string uniqueID;
	public SpriteRenderer spriteRenderer;
	public Texture2D mask;
	public int decalsMipToUse;

	[System.NonSerialized]
	public bool instanced = false;
	private Texture2D m_texture = null;
	public Texture2D texture {
		get { 
			if (m_texture == null)
				m_texture = spriteRenderer.sprite.texture;
			return m_texture; 
		}
	}

	public void SetTexture(Texture2D newTexture)
	{
		m_texture = newTexture;
		// The new sprite covers the whole texture, with a centred pivot and the old pixelsPerUnit.
		spriteRenderer.sprite = Sprite.Create (texture, new Rect(0, 0, m_texture.width, m_texture.height), Vector2.one/2, spriteRenderer.sprite.pixelsPerUnit);
		instanced = true;
	}
}
