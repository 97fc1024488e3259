/*
 * Stores a list of buyable items (tag, asset, sprite, price) and tracks whether each one is
 * unlocked. Unlock state is kept in PlayerPrefs under the collection's uniqueID followed by the
 * item's index. Prefab reaches its owner only through the static current, which the prefabs getter
 * sets.
 */
using UnityEngine;
using System;

public class BuyableObjectsCollection : ScriptableObject
{
	[SerializeField]
	public string uniqueID = "Null";
	[SerializeField]
	private Prefab[] m_prefabs;
	/// <summary>
	/// Set each time the prefabs getter is read; Prefab.released builds its PlayerPrefs key from
	/// it.
	/// </summary>
	internal static BuyableObjectsCollection current;

	[Serializable]
	public class Prefab
	{
		public string tag;
		public UnityEngine.Object prefab;
		public Sprite image;
		public int price;
		[SerializeField]
		private bool _released;
		private bool loaded;
		private bool m_released;

		public Prefab(string tag, UnityEngine.Object prefab, Sprite image, int price, bool released)
		{
			this.tag = tag;
			this.prefab = prefab;
			this.image = image;
			this.price = price;
			_released = released;
		}

		/// <summary>
		/// Read the owning collection's prefabs first so current points at it. Example: uniqueID
		/// "cars" and index 2 give the key "cars2".
		/// </summary>
		public bool released
		{
			get
			{
				if (_released)
				{
					return true;
				}
				if (!loaded)
				{
					// Read once and cached. A missing key reads as 0, so the item counts as
					// locked.
					m_released = PlayerPrefs.GetInt(current.uniqueID + Array.IndexOf<Prefab>(current.prefabs, this)) == 1 ? true : false;
					loaded = true;
				}
				return m_released;
			}
			set
			{
				m_released = value;
				PlayerPrefs.SetInt(current.uniqueID + Array.IndexOf<Prefab>(current.prefabs, this), value ? 1 : 0);
			}
		}


	}

	public Prefab[] prefabs
	{
		get
		{
			current = this;
			return m_prefabs;
		}
		set
		{
			m_prefabs = value;
		}
	}
}
