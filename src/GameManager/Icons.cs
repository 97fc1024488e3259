/*
 * Builds a tag-to-icon table once, before the first scene loads, from the icons array of the
 * IconsManager asset. GetIcon then reads that table, and it logs an error and returns null for a
 * tag it lacks.
 */
using System.Collections.Generic;
using UnityEngine;
using GameManagerInternal;

namespace GameManager {
  public sealed class Icons {
    [System.Serializable]
    public class Icon {
      public string tag;
      public Sprite icon;
    }

    [RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void OnLoad() {
      listOfIcons = new Dictionary<string, Icon>();

      foreach (Icon i in ScriptableObjectSingleton<IconsManager>.instance.icons) {
        // Dictionary.Add throws on a repeated key, so every tag in the asset must be distinct.
        listOfIcons.Add(i.tag, i);
      }
    }

    public static Sprite GetIcon(string tag) {
      if (!listOfIcons.ContainsKey(tag)) {
        Debug.LogError("This tag do not exist.");
        return null;
      }

      return listOfIcons[tag].icon;
    }

    static Dictionary<string, Icon> listOfIcons;
  }
}

namespace GameManagerInternal {
  public class IconsManager : ScriptableObjectSingleton<IconsManager> {
    public GameManager.Icons.Icon[] icons;
  }
}
