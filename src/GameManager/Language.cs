/*
 * Before the first scene loads, reads the Languages XML text asset and picks a language, then
 * serves localized strings by name. SetLanguage collects the string nodes under languages/<name>,
 * rebuilds the name-to-text table and stores the choice in PlayerPrefs. GetString looks names up
 * in that table.
 */
using UnityEngine;
using System.Xml;
using System.Collections;

namespace GameManager {
  public sealed class Language {
    [RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void OnLoad() {
      document = new XmlDocument();

      document.LoadXml(Resources.Load<TextAsset>("Languages/Languages").text);

      // A saved choice the file holds wins; otherwise Portuguese and Spanish systems get their
      // language and everything else falls back to english.
      if(PlayerPrefs.HasKey("language")) {
        SetLanguage(PlayerPrefs.GetString("language"));
      }
      // strings is still null when nothing was saved or the saved language had no nodes, and that
      // null is what triggers the system-language fallback.
      if(strings == null) {
        if(Application.systemLanguage == SystemLanguage.Portuguese) {
          SetLanguage("portuguese");
        } else if(Application.systemLanguage == SystemLanguage.Spanish) {
          SetLanguage("spanish");
        } else {
          SetLanguage("english");
        }
      }
    }

    public static void SetLanguage(string newLanguage) {
      if (document == null) {
        Debug.LogError("We don't have a language document, Please insert one with this path \"Resources/Languages/Languages.xml\".");
        return;
      }

      XmlNodeList nodes = document.SelectNodes("languages/" + newLanguage + "/string");

      // SelectNodes returns an empty list rather than null for an unknown language.
      if(nodes.Count == 0) {
        Debug.LogError("The especified language do not exist.");
        return;
      }

      // The table is only replaced once the language is found, so an unknown name leaves the
      // previous strings in place.
      strings = new Hashtable();

      foreach (XmlNode node in nodes) {
        // Hashtable.Add throws if one language repeats a name attribute.
        strings.Add(node.Attributes["name"].Value, node.InnerText);
      }

      m_currentLanguage = newLanguage;

      PlayerPrefs.SetString("language", newLanguage);
    }

    public static string GetString(string tag) {
      if (!strings.ContainsKey(tag)) {
        Debug.LogError("The tag \"" + tag + "\" do not exist.");
        return null;
      }

      return (string)strings[tag];
    }

    public static string currentLanguage {
      get { return m_currentLanguage; }
    }

    private static XmlDocument document;
    private static Hashtable strings;
    private static string m_currentLanguage;
  }
}
