/*
 * Shows a horizontally scrolling list of items from a BuyableObjectsCollection and reports the
 * chosen index back through a caller-supplied callback. EnableMenu stores the collection, callback
 * and start index, then rebuilds every item's UI under content through UpdateGUI. UpdateGUI hands
 * the new item roots to ItemsSnap, and EnableMenu then scrolls to the start item. Select reads the
 * index ItemsSnap currently centers on. A released item is returned straight away, an item whose
 * predecessor is still locked produces a message, and any other locked item opens BuyMenu, whose
 * answer arrives in BuyMenuClosed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSelectionMenu : MonoBehaviour {
	/// <summary>
	/// Receives the chosen index. On Cancel it receives the starting index in Selection mode, or -1
	/// in Buy mode.
	/// </summary>
	public delegate void OnItemSelected(int item);

	public enum SelectionType { Selection, Buy }

	[System.Serializable]
	public class SelectionItem {
		public string nameTag;
		public Sprite image;
		public bool locked;
		public int price;
	}

	/// <summary>
	/// Holds the runtime UI objects built for one item. lockImage stays null for released items,
	/// and price is filled only for the first locked item.
	/// </summary>
	private class GUISelectionItem {

		public RectTransform parent;
		public Text text;
		public Image image;
		public Image lockImage;
		public Text price;
	}

	public BuyMenu buyMenu;
	public MessageMenu messageMenu;

	public RectTransform root;
	public RectTransform content;
	public RectTransform viewPort;
	public Text selectButtonText;
	public Image selectButtonImage;
	public ItemsSnap itemsSnap;

	public Sprite lockedTexture;
	public Font textsFont;
	public Color textsColor = Color.white;
	public int nameTextScale = 28;
	public int priceTextScale = 22;
	public int imageWidth = 250;
	public int itemsSpace = 30;

	private BuyableObjectsCollection items;

	private OnItemSelected onItemSelected;
	private GUISelectionItem[] guiItems;
	/// <summary>
	/// Index given to EnableMenu; Cancel returns it in Selection mode so the caller keeps its
	/// earlier choice.
	/// </summary>
	private int previousItem;
	/// <summary>
	/// Width in pixels of one item slot and of the viewport. Start sets it from imageWidth, and
	/// EnableMenu overrides it with customWidth.
	/// </summary>
	private int currentWidth;
	private SelectionType currentType;

	private void Start() {
		currentWidth = imageWidth;
	}

	public void EnableMenu(int beginItem, BuyableObjectsCollection itemsList, OnItemSelected onItemSelectedHandle, SelectionType type = SelectionType.Selection) {
		EnableMenu(beginItem, itemsList, onItemSelectedHandle, imageWidth, type);
	}

	/// <summary>
	/// Order matters here. items and currentWidth must be set before UpdateGUI builds the list, and
	/// UpdateGUI must run before itemsSnap.SelectItem, because SelectItem positions content from
	/// the freshly computed content size and item array.
	/// </summary>
	public void EnableMenu(int beginItem, BuyableObjectsCollection itemsList, OnItemSelected onItemSelectedHandle, int customWidth, SelectionType type = SelectionType.Selection) {
		currentWidth = customWidth;
		currentType = type;

		items = itemsList;
		onItemSelected = onItemSelectedHandle;
		previousItem = beginItem;
		gameObject.SetActive(true);
		UpdateGUI();
		itemsSnap.SelectItem(beginItem);

		if (type == SelectionType.Selection) {
			selectButtonText.text = GameManager.Language.GetString("select");
			selectButtonImage.sprite = GameManager.Icons.GetIcon("correct");
		}
		else {
			selectButtonText.text = GameManager.Language.GetString("buy");
			selectButtonImage.sprite = GameManager.Icons.GetIcon("money");
		}
	}

	public void Select() {
		if (items.prefabs[itemsSnap.selectedItem].released) {
			onItemSelected(itemsSnap.selectedItem);
			gameObject.SetActive(false);
		}
		else if (itemsSnap.selectedItem != 0 && !items.prefabs[itemsSnap.selectedItem - 1].released) {
			messageMenu.Enable(GameManager.Language.GetString("release_previous"), GameManager.Language.GetString("release_previous_description"));
		}
		else {
			buyMenu.EnableMenu(
				GameManager.Language.GetString(items.prefabs[itemsSnap.selectedItem].tag),
				GameManager.Language.GetString("buy_new_item"),
				items.prefabs[itemsSnap.selectedItem].price, GameManager.Icons.GetIcon("money"),
				BuyMenuClosed);
		}
	}

	/// <summary>
	/// A false result leaves this menu open so the player can pick another item.
	/// </summary>
	private void BuyMenuClosed(bool result) {
		if (result) {
			items.prefabs[itemsSnap.selectedItem].released = true;
			onItemSelected(itemsSnap.selectedItem);
			gameObject.SetActive(false);
		}
	}

	public void Cancel() {
		if (currentType == SelectionType.Selection) {
			onItemSelected(previousItem);
		}
		else {
			onItemSelected(-1);
		}
		root.gameObject.SetActive(false);
	}

	/// <summary>
	/// Destroys the previous item objects first, so repeated calls do not stack duplicate children
	/// under content.
	/// </summary>
	public void UpdateGUI() {
		if (guiItems != null) {
			foreach(GUISelectionItem i in guiItems) {
				Destroy(i.parent.gameObject);
			}
		}

		Vector2 viewportSize = viewPort.sizeDelta;
		viewportSize.x = currentWidth;
		viewPort.sizeDelta = viewportSize;

		Vector2 contentSize = content.sizeDelta;
		// Content spans all slots plus the gaps between them. For example, width 250, spacing 30
		// and 4 items give 250*4 + 30*3 = 1090.
		contentSize.x = currentWidth * items.prefabs.Length + itemsSpace * (items.prefabs.Length - 1);
		content.sizeDelta = contentSize;

		// Uses the same offset ItemsSnap treats as item 0 (content width/2 - viewport width/2),
		// e.g. 1090/2 - 250/2 = 420.
		content.localPosition = new Vector3(content.sizeDelta.x / 2 - viewPort.sizeDelta.x / 2, content.localPosition.y);

		guiItems = new GUISelectionItem[items.prefabs.Length];

		RectTransform tempRect;
		var itemsParents = new RectTransform[items.prefabs.Length];
		bool needPrice = true;
		for (uint i = 0; i < guiItems.Length; i++) {
			BuyableObjectsCollection.Prefab prefab = items.prefabs[i];
			guiItems[i] = new GUISelectionItem();

			//parent
			guiItems[i].parent = new GameObject("Item").AddComponent<RectTransform>();
			guiItems[i].parent.SetParent(content);
			itemsParents[i] = guiItems[i].parent;

			//name
			tempRect = new GameObject("Name").AddComponent<RectTransform>();
			tempRect.SetParent(guiItems[i].parent);
			tempRect.sizeDelta = new Vector2(350, nameTextScale + 4);
			// Pins the name label to the top of the content height. With content height 400 and
			// label height 32 the offset is (400-32)/2 = 184 up.
			tempRect.localPosition = Vector3.up * ((content.sizeDelta.y - tempRect.sizeDelta.y) / 2);
			guiItems[i].text = tempRect.gameObject.AddComponent<Text>();
			guiItems[i].text.alignment = TextAnchor.MiddleCenter;
			guiItems[i].text.fontSize = nameTextScale;
			guiItems[i].text.font = textsFont;
			guiItems[i].text.color = textsColor;
			guiItems[i].text.text = GameManager.Language.GetString(prefab.tag);

			//image
			tempRect = new GameObject("Image").AddComponent<RectTransform>();
			tempRect.SetParent(guiItems[i].parent);
			// Moves the image down by half the name label's height, e.g. 16 when nameTextScale is
			// 28.
			tempRect.localPosition = Vector3.down * guiItems[i].text.rectTransform.sizeDelta.y / 2;
			guiItems[i].image = tempRect.gameObject.AddComponent<Image>();
			guiItems[i].image.sprite = prefab.image;
			if (!prefab.released) {
				guiItems[i].image.color = new Color(.5f, .5f, .5f, 1);
			}

			if (prefab.image != null) {
				// Images are never scaled up: width is capped at currentWidth and height follows
				// the texture's aspect ratio. A 500x300 texture in a 250 slot becomes 250x150, and
				// a null sprite gets a square slot.
				int imageChangedWidth = prefab.image.texture.width < currentWidth ? prefab.image.texture.width : currentWidth;
				tempRect.sizeDelta = new Vector2(imageChangedWidth, imageChangedWidth * (prefab.image.texture.height / (float)prefab.image.texture.width));
			}
			else
				tempRect.sizeDelta = new Vector2(currentWidth, currentWidth);

			//lock
			if (!prefab.released) {
				//lock image
				tempRect = new GameObject("Lock Image").AddComponent<RectTransform>();
				tempRect.SetParent(guiItems[i].parent);
				tempRect.localPosition = guiItems[i].image.rectTransform.localPosition;
				guiItems[i].lockImage = tempRect.gameObject.AddComponent<Image>();
				guiItems[i].lockImage.sprite = lockedTexture;
				guiItems[i].lockImage.SetNativeSize();

				if (needPrice) {
					//price
					tempRect = new GameObject("Price Text").AddComponent<RectTransform>();
					tempRect.SetParent(guiItems[i].parent);
					tempRect.sizeDelta = new Vector2(currentWidth, nameTextScale + 4);
					// Places the price just under the lock icon, moved down by half the label
					// height plus half the lock texture height.
					tempRect.localPosition = guiItems[i].lockImage.rectTransform.localPosition + 
						Vector3.down * (tempRect.sizeDelta.y + lockedTexture.texture.height) / 2;
					guiItems[i].price = tempRect.gameObject.AddComponent<Text>();
					guiItems[i].price.alignment = TextAnchor.MiddleCenter;
					guiItems[i].price.fontSize = priceTextScale;
					guiItems[i].price.font = textsFont;
					guiItems[i].price.color = textsColor;
					// The "#,###,##0" format groups thousands and still prints 0 for a zero price.
					guiItems[i].price.text = GameManager.Language.GetString("price") + ": " + prefab.price.ToString("#,###,##0") + " " + GameManager.Language.GetString("coins");
					//this line makes the first locked item show the price, and the rest only shows locked image
				}
				needPrice = false;
			}

			// SetParent keeps world transforms, which can leave a non-unit local scale; ItemsSnap
			// then rescales these roots every frame.
			guiItems[i].parent.localScale = Vector3.one;
		}
		// ItemsSnap's own UpdateItems runs only in Awake, so the new roots are handed to it here.
		itemsSnap.items = itemsParents;
	}
}
