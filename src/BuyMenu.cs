/*
 * Shows a confirmation panel for buying one item, then charges the player and reports the outcome
 * through a callback. EnableMenu must run first, because it stores the price and the callback that
 * BuyClicked and CancelClicked later invoke, and it also activates the panel. Either button then
 * hides the panel again.
 */
using UnityEngine;
using UnityEngine.UI;



public class BuyMenu : MonoBehaviour 
{
	public delegate void BuySelected(bool result);

	public Text name;
	public Image leftIcon;
	public Image rightIcon;
	public Text description;
	public Text price;
	public RectTransform coinsShopMenu;

	private BuySelected buySelected;
	private int itemPrice;

	public void EnableMenu(string itemName, string itemDescription, int itemPrice, Sprite icon, BuySelected buySelectedHandle)
	{
		this.itemPrice = itemPrice;

		buySelected = buySelectedHandle;

		name.text = itemName;
		description.text = itemDescription;
		// The custom format groups thousands, so 1500000 shows as 1,500,000 with the culture's
		// separator, and 0 still shows as 0.
		price.text = string.Format("{0}: $ {1}", GameManager.Language.GetString("price"), itemPrice.ToString("###,###,##0"));

		leftIcon.sprite = icon;
		rightIcon.sprite = icon;

		gameObject.SetActive(true);
	}

	public void BuyClicked()
	{
		if(GameManager.Money.money >= itemPrice)
		{
			GameManager.Money.AddMoney(-itemPrice);
			buySelected(true);
			MoneyGUI.MoneySignal(Color.green);
		}
		else
		{
			buySelected(false);
			MoneyGUI.MoneySignal(Color.red);

			// When the player cannot afford the item, the coin shop opens so they can buy more.
			coinsShopMenu.gameObject.SetActive(true);
		}

		gameObject.SetActive(false);
	}

	public void CancelClicked()
	{
		buySelected(false);
		gameObject.SetActive(false);
	}
}
