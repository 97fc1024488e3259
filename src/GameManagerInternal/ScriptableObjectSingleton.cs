/*
 * Loads the single asset of type T from Resources at "Game Manager/<type name>" and caches it;
 * while the load returns null, each access tries again.
 */
using UnityEngine;

namespace GameManagerInternal {
  public class ScriptableObjectSingleton<T> : ScriptableObject where T : ScriptableObject {
    public static T instance {
      get {
        if (m_instance == null) {
          string objName = typeof(T).Name;

          m_instance = Resources.Load<T>("Game Manager/" + objName);
        }
        return m_instance;
      }
    }

    private static T m_instance;
  }
}
