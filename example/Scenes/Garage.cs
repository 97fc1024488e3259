// The vehicle_garage scene: the chosen vehicle on show, with its performance, parts and paint menus.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Host
    {
        /// <summary>
        /// Registers the vehicle_garage builder, which builds the whole scene anew on each load.
        /// </summary>
        static void AddGarage()
        {
            scenes["vehicle_garage"] = () =>
            {
                // Tagged MainCamera, so Camera.main finds it.
                Make.Add<Camera>("Main Camera").tag = "MainCamera";
                RectTransform canvas = Make.Canvas("Canvas");
                ColourSchemeManager scheme = canvas.gameObject.AddComponent<ColourSchemeManager>();
                Money();
                BuyMenu buy = Buy(canvas, CoinsShop());

                VehicleGarage garage = Make.Add<VehicleGarage>("Garage");
                // Where the garage places the vehicle.
                garage.vehiclePosition = new Vector2(0, 1);
                // Holds the title, the three menus, their tabs and Back; it is made inactive at
                // the end and handed to the garage as garageGUI.
                RectTransform gui = Make.Rect("Garage GUI", canvas);
                garage.garageGUI = gui.gameObject;
                Make.Text("Title", gui, "garage");

                VehiclePerformanceMenu perf = MenuUi<VehiclePerformanceMenu>("Performance Menu", gui);
                perf.buyMenu = buy;
                perf.uiTheme = scheme;
                perf.buttonsParent = GarageButtons(perf);
                // The setting panel holds a name, icon, level and left/right buttons wired to the
                // performance menu, and is built hidden.
                var setting = new VehiclePerformanceMenu.SettingMenu { root = Make.Rect("Setting Menu", perf.transform) };
                setting.name = Make.Text("Setting Name", setting.root, "performance");
                setting.icon = Make.Image("Setting Icon", setting.root);
                setting.level = Make.Text("Level", setting.root, "level");
                setting.leftButton = MenuButton("Left", setting.root, perf.LeftButtonClicked);
                setting.rightButton = MenuButton("Right", setting.root, perf.RightButtonClicked);
                // The right icon is a child of the right button.
                setting.rightButtonImage = Make.Image("Right Icon", setting.rightButton.transform);
                setting.root.gameObject.SetActive(false);
                perf.settingMenu = setting;

                VehicleCustomMenu custom = MenuUi<VehicleCustomMenu>("Custom Menu", gui);
                custom.buyMenu = buy;
                custom.uiTheme = scheme;
                custom.buttonsParent = GarageButtons(custom);
                // Previous, Next and Select sit on the part panel; BuyPart sits under its Locked
                // child, and the panel starts hidden.
                var part = new VehicleCustomMenu.SelectionMenu { root = Make.Rect("Part Menu", custom.transform).gameObject };
                part.name = Make.Text("Part Name", part.root.transform, "customize");
                MenuButton("Previous", part.root.transform, custom.Previous);
                MenuButton("Next", part.root.transform, custom.Next);
                part.selectButton = MenuButton("SelectPart", part.root.transform, custom.Select, "select").gameObject;
                part.lockedRoot = Make.Rect("Locked", part.root.transform).gameObject;
                MenuButton("BuyPart", part.lockedRoot.transform, custom.Buy, "buy");
                part.root.SetActive(false);
                custom.selectionMenu = part;

                VehiclePaintMenu paint = MenuUi<VehiclePaintMenu>("Paint Menu", gui);
                paint.buyMenu = buy;
                // The cached decal collection; its first prefab, the dot, is the start sprite.
                paint.decals = Decals();
                paint.startSprite = paint.decals.prefabs[0].image;
                // The painter starts at full intensity, white, stamping the start decal's texture.
                paint.texturePainter = paint.gameObject.AddComponent<TexturePainter>();
                paint.texturePainter.intensity = 1;
                paint.texturePainter.color = Color.white;
                paint.texturePainter.SetDecal(paint.startSprite.texture);
                paint.decalButtonImage = MenuButton("Decal", paint.transform, paint.ChangeDecal, "decal").GetComponent<Image>();
                paint.colorButtonImage = MenuButton("Color", paint.transform, paint.ChangeColor, "color").GetComponent<Image>();
                MenuButton("Part", paint.transform, paint.ChangePaintablePart, "part");
                MenuButton("Undo", paint.transform, paint.Undo, "undo");
                MenuButton("Redo", paint.transform, paint.Redo, "redo");
                // The blocker carries the button that calls ReleasePaint.
                paint.paintBlocker = Make.Rect("Paint Blocker", paint.transform);
                MenuButton("BuyPaint", paint.paintBlocker, paint.ReleasePaint, "paint_vehicle");

                ItemSelectionMenu items = Carousel(canvas, "Decal Menu", "Decals", 250, "Decal");
                items.buyMenu = buy;
                items.messageMenu = MenuMessage(canvas, "Message");
                paint.decalSelectionMenu = items;

                // The colour picker: a click on the Colors strip picks the colour under the pointer.
                ColorSelectionMenu colors = MenuUi<ColorSelectionMenu>("Color Menu", canvas);
                // The strip is 300 by 100 and sits 250 below the menu's centre; the circle is its
                // child, and the whole menu starts hidden.
                colors.colorsImage = Make.Button("Colors", colors.transform, colors.OnClick).GetComponent<RectTransform>();
                colors.colorsImage.sizeDelta = new Vector2(300, 100);
                colors.colorsImage.localPosition = new Vector3(0, -250);
                colors.circleImage = Make.Image("Circle", colors.colorsImage).rectTransform;
                colors.previewImage = Make.Image("Preview", colors.transform);
                MenuButton("SelectColor", colors.transform, colors.Select, "select");
                MenuButton("CancelColor", colors.transform, colors.Cancel, "cancel");
                colors.gameObject.SetActive(false);
                paint.colorSelectionMenu = colors;

                // Tabs open one menu and close the others; the built buttons are named after their icons.
                GameObject[] menus = { perf.gameObject, custom.gameObject, paint.gameObject };
                string[] tabs = { "performance", "customize", "paint" };
                for (int i = 0; i < 3; i++)
                {
                    // menu is a fresh local on each pass, so each tab's closure keeps its own
                    // menu.
                    GameObject menu = menus[i];
                    MenuButton(tabs[i], gui, () =>
                    {
                        foreach (GameObject m in menus)
                            m.SetActive(m == menu);
                        // Clones not yet renamed take the sprite name of their first child's
                        // Image, the prefab's Icon, so each can be clicked by that name; this runs
                        // on every tab click.
                        foreach (Transform b in menu.GetComponentsInChildren<Button>().Select(b => b.transform).Where(b => b.name.EndsWith("(Clone)")))
                            b.name = b.GetChild(0).GetComponent<Image>().sprite.name;
                    }, tabs[i]);
                    // Each menu starts closed, so nothing shows until a tab is clicked.
                    menu.SetActive(false);
                }
                MenuButton("Back", gui, garage.LoadVehicleSelectionScene, "back");
                gui.gameObject.SetActive(false);
                // Half the screen size puts the canvas at the screen's centre.
                canvas.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f);
            };
        }

        // The parent of a menu's built buttons and the button prefab: icon, then the level bar.
        static RectTransform GarageButtons(GenericMenuBase menu)
        {
            // Built buttons are laid out from (500, 250), 110 apart; the prefab is cached once per
            // start and shared by all three menus.
            menu.buttonsLocation = new GenericMenuBase.ButtonsPosition { startPosition = new Vector2(500, 250), spaceBetweenThem = 110 };
            menu.buttonPefrab = Asset("garage_button", () => Player.Prefab(() =>
            {
                Image button = Make.Image("Button", null, "ui_button");
                button.gameObject.AddComponent<Button>();
                // Icon must stay the first child: the tab handler reads GetChild(0).
                Make.Image("Icon", button.transform);
                RectTransform bar = Make.Rect("Level Bar", button.transform, 50, 6);
                // Main starts at width 0 inside the 50-wide background.
                Make.Rect("Main", bar, 0, 6);
                Make.Rect("Background", bar, 50, 6);
                return button.gameObject;
            }));
            return Make.Rect("Buttons", menu.transform);
        }

        // Decals: white stamps whose alpha is the shape (a dot, a ring, a stripe).
        public static BuyableObjectsCollection Decals()
        {
            // The dot is 8 by 8 with radius 4; the ring is 12 by 12 and keeps 4 ≤ r ≤ 6; the
            // stripe fills 24 by 4.
            return Asset("decals", () =>
            {
                var c = ScriptableObject.CreateInstance<BuyableObjectsCollection>();
                c.uniqueID = "decals";
                c.prefabs = new[]
                {
                    new BuyableObjectsCollection.Prefab("decal_dot", null, Stamp(8, 8, (x, y) => x * x + y * y <= 16), 0, true),
                    new BuyableObjectsCollection.Prefab("decal_ring", null, Stamp(12, 12, (x, y) => x * x + y * y <= 36 && x * x + y * y >= 16), 0, true),
                    new BuyableObjectsCollection.Prefab("decal_stripe", null, Stamp(24, 4, (x, y) => true), 0, true),
                };
                return c;
            });
        }

        /// <summary>
        /// Pixel i maps to x = i % w - w/2 and y = i / w - h/2, so (0, 0) is the centre. For w = h
        /// = 8, i = 0 gives (-4, -4) and i = 36 gives (0, 0). x only reaches 3, so the dot is
        /// clipped on its positive side. Pixels outside the shape keep the default transparent
        /// Color32.
        /// </summary>
        static Sprite Stamp(int w, int h, System.Func<int, int, bool> shape)
        {
            var t = new Texture2D(w, h);
            var pixels = new Color32[w * h];
            for (int i = 0; i < pixels.Length; i++)
                if (shape(i % w - w / 2, i / w - h / 2))
                    pixels[i] = new Color32(255, 255, 255, 255);
            t.SetPixels32(pixels);
            return Sprite.Create(t, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
        }
    }
}
