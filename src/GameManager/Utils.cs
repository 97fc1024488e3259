/*
 * On first read, caches Application.persistentDataPath as the settings folder path; an empty
 * string marks it as not yet fetched.
 */
using UnityEngine;

namespace GameManager {
  public class Utils : MonoBehaviour {
    public static string settingsFolderPath {
      get {
        if(m_settingsFolderPath == string.Empty) {
          m_settingsFolderPath = Application.persistentDataPath;
        }
        return m_settingsFolderPath;
      }
    }

    static string m_settingsFolderPath = string.Empty;
  }
}
