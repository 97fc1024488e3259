/*
 * Static access to the MainSettingsManager asset: reads its colour scheme list and reads or writes
 * its default scheme, through the asset that ScriptableObjectSingleton loads on first use.
 */
using UnityEngine;
using GameManagerInternal;

namespace GameManager {
  public sealed class MainSettings : MonoBehaviour{
    static MainSettingsManager instance {
      get { return ScriptableObjectSingleton<MainSettingsManager>.instance; }
    }

    public static ColourScheme [] colourSchemes {
      get { return instance.colourSchemes; }
    }

    public static ColourScheme defaultColourScheme {
      get { return instance.defaultColourScheme; }
      set { instance.defaultColourScheme = value; }
    }
  }
}

namespace GameManagerInternal {
  public class MainSettingsManager : ScriptableObjectSingleton<MainSettingsManager> {
    public ColourScheme[] colourSchemes;
    public ColourScheme defaultColourScheme;
  }
}
