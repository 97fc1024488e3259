// The two maps, where a run is driven: camera, ground, the chosen vehicle, HUD, pause and game over.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Host
    {
        static void AddMaps()
        {
            // The maps differ only in ground length.
            scenes["desert"] = () => Map(300);
            scenes["hills"] = () => Map(600);
        }

        /// <summary>
        /// Builds the camera first, because Scenery parents its destructor to Camera.main.
        /// </summary>
        static void Map(float length)
        {
            GameObject camera = Make.Object("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<CameraVehicleFocus>();
            camera.transform.position = new Vector3(0, 0, -10);
            BoxCollider2D ground = Make.Add<BoxCollider2D>("Ground");
            // The ground is centred at length/2 - 20, so it starts 20 units left of the origin:
            // desert spans -20 to 280, hills -20 to 580. Its top at y = -0.5 lies under the
            // vehicle position at 0.3.
            ground.size = new Vector2(length, 1);
            ground.transform.position = new Vector3(length / 2 - 20, -1);

            RectTransform canvas = Make.Canvas("Canvas");
            // No parent, so this is its own root; it holds the distance text and the game-over
            // values, which PrintScreen lists separately.
            RectTransform values = Make.Rect("Run Values");
            RectTransform controls = Make.Rect("Controls", canvas);
            LandVehicleControllerUI hud = controls.gameObject.AddComponent<LandVehicleControllerUI>();
            hud.distanceText = Make.Text("Distance", values);
            hud.gasolineBar = Bar("Gasoline", controls);
            hud.nitroBar = Bar("Nitro", controls);
            hud.ammunitionBar = Bar("Ammunition", controls);
            hud.timeBar = Bar("Time", controls);
            Make.Button("Accelerator", controls, hud.AcceleratorDown, "accelerate");
            Make.Button("Brake", controls, hud.BrakeDown, "brake");
            hud.nitroButton = (RectTransform)Make.Button("Nitro Button", controls, hud.NitroButtonDown, "nitro").transform;
            hud.fireButton = (RectTransform)Make.Button("Fire", controls, hud.FireButtonDown, "fire").transform;
            // Each message text is its own tag and starts hidden.
            hud.engineBrokenMessage = Message("engine_broken", controls).rectTransform;
            hud.tooLateMessage = Message("too_late", controls).rectTransform;
            Text slow = Message("too_slow", controls);
            hud.tooSlowMessage = slow.rectTransform;
            hud.tooSlowTimeBar = Bar("Too Slow Time", slow.transform);
            // The too-slow graphics are its text and the image of its time bar.
            hud.tooSlowMessageGraphics = new Graphic[] { slow, hud.tooSlowTimeBar.bar.GetComponent<Image>() };

            RectTransform pause = Make.Rect("Pause Menu", canvas);
            PauseMenu menu = pause.gameObject.AddComponent<PauseMenu>();
            Make.Text("Paused", pause, "paused");
            Make.Button("Resume", pause, menu.Resume, "resume");
            Make.Button("Restart", pause, menu.Restart, "restart");
            Make.Button("Exit", pause, menu.Exit, "exit");
            // The pause menu starts hidden; the Pause button in the controls calls menu.Pause.
            pause.gameObject.SetActive(false);
            Make.Button("Pause", controls, menu.Pause, "pause");

            GameOver over = canvas.gameObject.AddComponent<GameOver>();
            over.controlMenu = controls;
            over.gameOverMenu = Make.Rect("Game Over", canvas);
            Make.Text("Game Over Title", over.gameOverMenu, "game_over");
            over.screenShotImage = Make.Rect("Screenshot", over.gameOverMenu).gameObject.AddComponent<RawImage>();
            Make.Text("Objects Label", over.gameOverMenu, "objects_broken");
            Make.Text("Record Label", over.gameOverMenu, "record_bonus");
            Make.Text("Total Label", over.gameOverMenu, "total");
            Make.Button("Continue", over.gameOverMenu, over.Continue, "continue");
            Make.Button("Share", over.gameOverMenu, over.ShareScreenshot, "share");
            // The game-over menu and the flash start hidden.
            over.gameOverMenu.gameObject.SetActive(false);
            over.cameraShotEffectImage = Make.Image("Flash", canvas);
            over.cameraShotEffectImage.gameObject.SetActive(false);
            over.objectsBrokenText = Make.Text("Objects Broken", values);
            over.recordBonusText = Make.Text("Record Bonus", values);
            over.totalMoneyText = Make.Text("Total Money", values);

            VehicleInstance instance = Make.Add<VehicleInstance>("Vehicle Instance");
            instance.vehiclePosition = Make.Object("Vehicle Position", instance.transform).transform;
            // The vehicle spawns at (0, 0.3), driven through the HUD.
            instance.vehiclePosition.position = new Vector3(0, 0.3f);
            instance.vehicleController = hud;
            Money();
            Scenery();
            Make.Add<FPSDebug>("FPS");
        }

        static LandVehicleControllerUI.UiBar Bar(string name, Transform parent)
        {
            RectTransform root = Make.Rect(name + " Bar", parent);
            // A root rect with Background and Bar images under it.
            return new LandVehicleControllerUI.UiBar { root = root, background = Make.Image("Background", root).rectTransform, bar = Make.Image("Bar", root).rectTransform };
        }

        static Text Message(string tag, Transform parent)
        {
            // Name and text are both the tag, and the text starts hidden.
            Text t = Make.Text(tag, parent, tag);
            t.gameObject.SetActive(false);
            return t;
        }
    }
}
