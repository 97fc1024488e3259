/*
 * Sells six consumable coin packs through Unity IAP and credits the coins when a purchase
 * completes. Start calls InitializePurchasing, which registers every ID in products and passes
 * this object to UnityPurchasing as the listener. OnInitialized stores the controller and
 * extension provider, which IsInitialized checks before any buy or restore, and then fills in the
 * price labels. ProcessPurchase credits the matching pack, marks the player as pro_user and chains
 * two messages, the second of which reloads the current scene.
 */
using UnityEngine.Purchasing;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CoinsShopUI : ComponentSingleton<CoinsShopUI>, IStoreListener
{
	public IStoreController storeController;
	public IExtensionProvider storeExtensionProvider;
	public MessageMenu messageMenu;
	public Text[] priceTexts;
	
	/// <summary>
	/// Each ID's index is shared by BuyProduct, priceTexts and the amounts in ProcessPurchase, so
	/// reordering this array changes which pack each button buys, which label shows which price and
	/// which amount is credited.
	/// </summary>
	private string[] products = new string[]{
		"first_pack_of_coins", 
		"second_pack_of_coins", 
		"third_pack_of_coins", 
		"fourth_pack_of_coins", 
		"fifth_pack_of_coins", 
		"sixth_pack_of_coins"
	};

	private int purchasedMoney;

	void Start()
	{
		InitializePurchasing();
	}

	public void InitializePurchasing()
	{
		// Once OnInitialized has stored both objects, later calls do nothing.
		if(IsInitialized())
		{
			return;
		}

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		foreach(string product in products)
		{
			builder.AddProduct(product, ProductType.Consumable);
		}

		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		return storeController != null && storeExtensionProvider != null;
	}

	/// <summary>
	/// productId is an index into products, so 2 buys the third pack; an index outside 0..5 throws.
	/// </summary>
	public void BuyProduct(int productId)
	{
		BuyProductID(products[productId]);
	}

	private void BuyProductID(string productId)
	{
		if (IsInitialized()) 
		{
			Product product = storeController.products.WithID(productId);
				
			if (product != null && product.availableToPurchase) 
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				storeController.InitiatePurchase(product);
			}
			else 
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else 
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

	public void RestorePurchases()
	{
		if (!IsInitialized()) 
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}
			
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer) 
		{
			Debug.Log("RestorePurchases started ...");

			var apple = storeExtensionProvider.GetExtension<IAppleExtensions>();
			// The callback only logs whether the restore request succeeded.
			apple.RestoreTransactions((bool result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else 
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		string purchaseId = e.purchasedProduct.definition.id;

		// Money is read before and after, so purchasedMoney reflects what AddMoney actually
		// changed; an unrecognised ID credits nothing and yields 0.
		int beforeMoney = GameManager.Money.money;

		if(purchaseId == products[0])
		{
			GameManager.Money.AddMoney(1000 * 1000);	//1 M
		}
		else if(purchaseId == products[1])
		{
			GameManager.Money.AddMoney(2000 * 1000);		//2 M
		}
		else if(purchaseId == products[2])
		{
			GameManager.Money.AddMoney(4000 * 1000);		//4 M
		}
		else if(purchaseId == products[3])
		{
			GameManager.Money.AddMoney(8000 * 1000);		//8 M
		}
		else if(purchaseId == products[4])
		{
			GameManager.Money.AddMoney(16000 * 1000);	//16 M
		}
		else if(purchaseId == products[5])
		{
			GameManager.Money.AddMoney(32000 * 1000);	//32 M
		}

		purchasedMoney = GameManager.Money.money - beforeMoney;

		// Any processed purchase sets pro_user. AdsManager reads this key at startup to turn ads
		// off, and ColourSchemeManager requires it before applying a colour scheme.
		PlayerPrefs.SetInt("pro_user", 1);

		// FirstPurchase is passed as this message's callback; it opens a second message whose own
		// callback reloads the scene.
		messageMenu.Enable(GameManager.Language.GetString("coins_purchased"), 
			string.Format("{0} {1} {2}", GameManager.Language.GetString("you_purchased"), purchasedMoney.ToString("###,###,##0"),
			GameManager.Language.GetString("coins")),
			FirstPurchase);


		// Complete tells Unity IAP that the coins were delivered, so the store does not send this
		// purchase again.
		return PurchaseProcessingResult.Complete;
	}

	private void FirstPurchase()
	{
		messageMenu.Enable(GameManager.Language.GetString("first_purchase"), 
			GameManager.Language.GetString("first_purchase_description"),
			ReloadScene);
	}

	/// <summary>
	/// Reloading rebuilds the scene so that components reading pro_user when they start, such as
	/// ColourSchemeManager in Awake, pick up the new state.
	/// </summary>
	private void ReloadScene()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
			product.definition.storeSpecificId, failureReason));

		messageMenu.Enable(GameManager.Language.GetString("purchase_error"), 
			GameManager.Language.GetString("purchase_error_description"));
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("OnInitialized: PASS");	
		storeController = controller;
		storeExtensionProvider = extensions;

		UpdatePriceTexts();
	}

	private void UpdatePriceTexts()
	{
		// Labels are matched to products by index, so priceTexts must not hold more entries than
		// products.
		for(int i = 0; i < priceTexts.Length; i++)
		{	
			priceTexts[i].text = storeController.products.WithID(products[i]).metadata.localizedPriceString;
		}
	}
}
