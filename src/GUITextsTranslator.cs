/*
 * On start, treats every Text under this canvas, including inactive ones, as a language key and
 * replaces it with the translation; a null result leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Canvas))]
public class GUITextsTranslator : MonoBehaviour 
{
	void Start()
	{
		Text[] texts = GetComponentsInChildren<Text>(true);

		string translate;

		foreach(Text text in texts)
		{
			translate = GameManager.Language.GetString(text.text);

			if(translate != null)
			{
				text.text = translate;
			}
		}
	}
}
