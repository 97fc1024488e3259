// The vehicle_selection scene: the main menu.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static partial class Host
    {
        /// <summary>
        /// Registers the builder for the vehicle_selection scene under that key. Nothing is built
        /// at this point: the lambda's body runs only when the entry in scenes is invoked, and each
        /// invocation builds a fresh set of objects.
        /// </summary>
        static void AddVehicleSelection()
        {
            scenes["vehicle_selection"] = () =>
            {
                RectTransform canvas = Make.Canvas("Canvas");
                canvas.gameObject.AddComponent<ColourSchemeManager>();
                Make.Text("Title", canvas, "main_menu");
                // Neither the balance nor the coins shop is given this canvas as parent. money is
                // kept so the tutorial's second part can point at it. The shop panel is handed to
                // the buy menu.
                MoneyGUI money = Money();
                RectTransform shopPanel = CoinsShop();

                // A single carousel that both the main menu and the vehicle selection screen
                // receive as their selectionMenu, so both screens drive the same items object. The
                // empty suffix gives its buttons the plain names Select and Cancel.
                ItemSelectionMenu items = Carousel(canvas, "Item Selection", "Carousel", 400, "");
                // A blank 64×64 texture named lock, cut into a sprite that covers the whole
                // texture with its pivot at the centre. The tutorial later reuses this same sprite
                // as its bordesSprite.
                items.lockedTexture = Sprite.Create(new Texture2D(64, 64) { name = "lock" }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));

                BuyMenu buy = Buy(canvas, shopPanel);
                items.buyMenu = buy;
                // The carousel's message box keeps MenuMessage's default title and description,
                // the release_previous tags.
                items.messageMenu = MenuMessage(canvas, "Message");

                // The main menu takes the vehicle collection, the map collection and the shared
                // carousel. Each of the four buttons below calls one of main's methods.
                MainMenuUI main = MenuUi<MainMenuUI>("Main Menu", canvas);
                main.vehicles = Vehicles();
                main.scenes = Maps();
                main.selectionMenu = items;
                main.proUserLabel = Make.Text("Pro Label", main.transform, "pro_user").rectTransform;
                // The pro user label starts hidden, and nothing in this builder turns it on.
                main.proUserLabel.gameObject.SetActive(false);
                // The change-vehicle button is kept in change because the tutorial's first part
                // targets its RectTransform.
                Button change = MenuButton("ChangeVehicle", main.transform, main.ChangeVehicle, "vehicles");
                MenuButton("ChangeMap", main.transform, main.ChangeScene, "maps");
                MenuButton("Play", main.transform, main.PlayGame, "play");
                MenuButton("Garage", main.transform, main.GoToGarage, "garage");

                // A second screen over the same carousel, with its own Vehicles() call and a
                // single button wired to its ChangeVehicle.
                VehicleSelectionGUI gui = MenuUi<VehicleSelectionGUI>("Vehicle Selection", canvas);
                gui.vehicles = Vehicles();
                gui.selectionMenu = items;
                MenuButton("ChooseVehicle", gui.transform, gui.ChangeVehicle, "vehicles");

                VideoRewardButton video = MenuUi<VideoRewardButton>("Video Reward", canvas);
                video.videoRewardButton = MenuButton("WatchVideo", video.transform, video.LoadVideoReward, "free_coins");
                // The reward button starts hidden, and nothing in this builder shows it.
                video.videoRewardButton.gameObject.SetActive(false);

                // Built in the same way MenuUi would build it, but split into two steps so the
                // rect is kept as options and can parent the labels, sliders and buttons that
                // follow.
                RectTransform options = Make.Rect("Options", canvas);
                OptionsMenu menu = options.gameObject.AddComponent<OptionsMenu>();
                Make.Text("Options Title", options, "options");
                Make.Text("Music Label", options, "music");
                menu.musicVolumeSlider = Make.Rect("Music Volume", options).gameObject.AddComponent<Slider>();
                Make.Text("Sounds Label", options, "sounds");
                menu.soundsVolumeSlider = Make.Rect("Sounds Volume", options).gameObject.AddComponent<Slider>();
                Make.Text("Language Label", options, "language");
                // A language's index in this array is the value its button passes to SetLanguage:
                // english 0, portuguese 1, spanish 2.
                string[] names = { "english", "portuguese", "spanish" };
                for (int i = 0; i < names.Length; i++)
                {
                    // Copied on each pass so every lambda keeps its own index. If the lambdas
                    // captured i itself, they would share one variable, and every button would
                    // call SetLanguage(3), the value i holds when the loop ends.
                    int language = i;
                    // No label argument is given, so these buttons reach Make.Button with a null
                    // label.
                    MenuButton(names[i], options, () => menu.SetLanguage(language));
                }
                MenuButton("Quit", options, menu.QuitGame, "quit");

                TutorialGUI tutorial = MenuUi<TutorialGUI>("Tutorial", canvas);
                tutorial.uniqueID = "main_menu_tutorial";
                tutorial.backgroundColor = new Color(0, 0, 0, 0.7f);
                tutorial.bakcgroundsParent = Make.Rect("Backgrounds", tutorial.transform);
                tutorial.bordesSprite = items.lockedTexture;
                // The tutorial text starts on tutorial_vehicles, the same tag as the first part
                // below.
                tutorial.text = Make.Text("Tutorial Text", tutorial.transform, "tutorial_vehicles");
                tutorial.tapToContinueText = Make.Text("Tap To Continue", tutorial.transform, "tap_to_continue");
                tutorial.screenTouchEvent = Make.Image("ScreenTouch", tutorial.transform).rectTransform;
                // Sized once to Screen.width by Screen.height, as read when the scene is built, so
                // a touch anywhere in that area reaches ScreenTouch. A later change in screen size
                // is not followed.
                tutorial.screenTouchEvent.sizeDelta = new Vector2(Screen.width, Screen.height);
                tutorial.screenTouchEvent.gameObject.AddComponent<Button>().onClick.AddListener(tutorial.ScreenTouch);
                // The order of the parts matters. The first expects a tap on the change-vehicle
                // button itself. The second expects a tap anywhere on the screen while the balance
                // display is the target.
                tutorial.parts = new[]
                {
                    new TutorialGUI.Part { messageTextTag = "tutorial_vehicles", target = change.GetComponent<RectTransform>(), tapType = TutorialGUI.Part.TapTypes.TargetTap },
                    new TutorialGUI.Part { messageTextTag = "tutorial_coins", target = money.GetComponent<RectTransform>(), tapType = TutorialGUI.Part.TapTypes.ScreenTap },
                };
            };
        }

        // A carousel of a collection: a scroll view that snaps to its items, with select and cancel.
        static ItemSelectionMenu Carousel(Transform canvas, string name, string scrollName, float height, string suffix)
        {
            ItemSelectionMenu items = MenuUi<ItemSelectionMenu>(name, canvas);
            // The cast holds because MenuUi adds the component to an object made by Make.Rect,
            // which is used as a RectTransform elsewhere.
            items.root = (RectTransform)items.transform;
            ScrollRect scroll = Make.Rect(scrollName, items.root).gameObject.AddComponent<ScrollRect>();
            // The viewport and the content are both 250 wide and height tall (400 for the main
            // menu's carousel). The content is placed inside the viewport.
            scroll.viewport = Make.Rect("Viewport", scroll.transform, 250, height);
            scroll.content = Make.Rect("Content", scroll.viewport, 250, height);
            // The spacing copies itemsSpace as it stands on the newly added component, so changing
            // itemsSpace afterwards does not respace the layout.
            scroll.content.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = items.itemsSpace;
            items.itemsSnap = scroll.gameObject.AddComponent<ItemsSnap>();
            items.content = scroll.content;
            items.viewPort = scroll.viewport;
            Button select = MenuButton("Select" + suffix, items.root, items.Select, "select");
            items.selectButtonImage = select.GetComponent<Image>();
            // The label is taken from the select button's first child. This relies on the button
            // made by MenuButton holding its Text as child 0.
            items.selectButtonText = select.transform.GetChild(0).GetComponent<Text>();
            MenuButton("Cancel" + suffix, items.root, items.Cancel, "cancel");
            // The carousel is returned inactive, like the buy and message menus, so it stays
            // hidden until something activates it.
            items.gameObject.SetActive(false);
            return items;
        }

        // The buy dialog; too little money opens the coins shop panel.
        static BuyMenu Buy(Transform canvas, RectTransform shopPanel)
        {
            // The texts start from the tags buy, buy_new_item and price, and both icons are
            // created without a sprite.
            BuyMenu buy = MenuUi<BuyMenu>("Buy Menu", canvas);
            buy.name = Make.Text("Buy Name", buy.transform, "buy");
            buy.leftIcon = Make.Image("Left Icon", buy.transform);
            buy.rightIcon = Make.Image("Right Icon", buy.transform);
            buy.description = Make.Text("Buy Description", buy.transform, "buy_new_item");
            buy.price = Make.Text("Buy Price", buy.transform, "price");
            buy.coinsShopMenu = shopPanel;
            MenuButton("Buy", buy.transform, buy.BuyClicked, "buy");
            MenuButton("CancelBuy", buy.transform, buy.CancelClicked, "cancel");
            buy.gameObject.SetActive(false);
            return buy;
        }

        static T MenuUi<T>(string name, Transform parent) where T : Component
        {
            // Makes a rect named name under parent and adds a T to that rect's object, so the
            // returned component's transform is that rect.
            return Make.Rect(name, parent).gameObject.AddComponent<T>();
        }

        // A menu button that plays the click sound.
        static Button MenuButton(string name, Transform parent, UnityAction onClick, string label = null)
        {
            // label may be null, as it is for the language and shop buttons; it is passed on to
            // Make.Button unchanged.
            Button b = Make.Button(name, parent, onClick, label);
            b.gameObject.AddComponent<ButtonSoundUI>();
            return b;
        }

        // A message box; under a translating canvas its texts start as tags.
        static MessageMenu MenuMessage(Transform parent, string name, string title = "release_previous", string description = "release_previous_description")
        {
            MessageMenu m = MenuUi<MessageMenu>(name, parent);
            m.title = Make.Text(name + " Title", m.transform, title);
            m.description = Make.Text(name + " Description", m.transform, description);
            // Spaces are removed from the button name, so "Shop Message" gives ShopMessageOk and
            // "Message" gives MessageOk. An empty title leaves the button without a label; any
            // other title gives it the ok tag.
            MenuButton(name.Replace(" ", "") + "Ok", m.transform, m.Ok, title == "" ? null : "ok");
            m.gameObject.SetActive(false);
            return m;
        }

        // The coins shop, on a root of its own (its prices are not tags); the store starts with it, the panel shows on demand.
        static RectTransform CoinsShop()
        {
            CoinsShopUI shop = Make.Add<CoinsShopUI>("Coins Shop");
            // The shop's message box gets an empty title and description, so its texts start blank
            // and its Ok button has no label.
            shop.messageMenu = MenuMessage(shop.transform, "Shop Message", "", "");
            RectTransform panel = Make.Rect("Coins Shop Panel", shop.transform);
            // Six packs. The array length and the loop bound must stay equal, or a pack would
            // write past the end of priceTexts.
            shop.priceTexts = new Text[6];
            for (int i = 0; i < 6; i++)
            {
                // Copied on each pass so each lambda keeps its own index. Button Pack1 calls
                // BuyProduct(0) and Pack6 calls BuyProduct(5).
                int product = i;
                // Each price Text is placed inside its own pack button and named from 1, for
                // example "Pack 3 Price" for product 2.
                shop.priceTexts[i] = Make.Text("Pack " + (i + 1) + " Price", MenuButton("Pack" + (i + 1), panel, () => shop.BuyProduct(product)).transform);
            }
            MenuButton("RestorePurchases", panel, shop.RestorePurchases);
            // Closing only hides the panel; the CoinsShopUI object stays active.
            MenuButton("CloseShop", panel, () => panel.gameObject.SetActive(false));
            panel.gameObject.SetActive(false);
            return panel;
        }

        // The balance, on a canvas of its own: its text is a number, not a tag to translate.
        public static MoneyGUI Money()
        {
            MoneyGUI money = Make.Rect("Money").gameObject.AddComponent<MoneyGUI>();
            money.moneyText = Make.Text("Money Text", money.transform);
            money.moneyImage = Make.Image("Money Icon", money.transform);
            // Only the adding effect is switched on here; the other fields are left at MoneyGUI's
            // defaults.
            money.showEffectWhenAdding = true;
            return money;
        }
    }
}
