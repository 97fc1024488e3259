/*
 * Plays the shared "button_click" sound through the sound manager each time this UI element is
 * clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSoundUI : MonoBehaviour, IPointerClickHandler 
{
	public void OnPointerClick(PointerEventData eventData)
	{
		ComponentSingleton<GameSoundsManager>.instance.PlaySound("button_click");
	}
}
