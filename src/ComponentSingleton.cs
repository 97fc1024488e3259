/*
 * Finds the first scene object of type T on first use and caches it; Unity's null check re-runs
 * the search once that object is destroyed.
 */
using UnityEngine;

public class ComponentSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T m_instance;

	public static T instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType<T>();
			}
			return m_instance;
		}
	}
}
