// The splash, language_selection and scene_loader scenes.
using System.Linq;
using UnityEngine;

namespace Example
{
    public static partial class Host
    {
        static void AddMenuScenes()
        {
            scenes["splash"] = () =>
            {
                // The splash loads the next scene after one second.
                Make.Add<LoadSceneInSeconds>("Splash").seconds = 1;
                GameSoundsManager sounds = Make.Add<GameSoundsManager>("Game Sounds");
                // One setting per tag, each with an AudioSource child named after it; only "music"
                // is of Music type.
                sounds.sounds = new[] { "button_click", "coins_collect", "vehicle_hit", "box_break", "bone_break", "music" }
                    .Select(tag => new GameSoundsManager.SoundSetting
                    {
                        tag = tag,
                        type = tag == "music" ? GameSoundsManager.AudioTypes.Music : GameSoundsManager.AudioTypes.Sound,
                        sound = Make.Sound(tag, sounds.transform)
                    }).ToArray();
                Make.Add<AdsManager>("Ads");
                Make.Add<GameSaver>("Game Saver");
                Make.Add<ScreenNeverSleep>("Screen Never Sleep");
            };
            scenes["language_selection"] = () =>
            {
                RectTransform canvas = Make.Canvas("Canvas");
                Make.Text("Title", canvas, "choose_language");
                SetLanguageMenu menu = canvas.gameObject.AddComponent<SetLanguageMenu>();
                string[] names = { "english", "portuguese", "spanish" };
                for (int i = 0; i < names.Length; i++)
                {
                    // A copy of i per pass, so english passes 0, portuguese 1 and spanish 2; a
                    // closure over i itself would see 3 for all.
                    int language = i;
                    Make.Button(names[i], canvas, () => menu.SetLanguage(language), names[i]);
                }
            };
            scenes["scene_loader"] = () =>
            {
                RectTransform canvas = Make.Canvas("Canvas");
                // Its image is the loading Text, and it swaps colours every 0.5 seconds.
                ImageColorSignal signal = Make.Text("Loading", canvas, "loading").gameObject.AddComponent<ImageColorSignal>();
                signal.image = signal.GetComponent<UnityEngine.UI.Text>();
                signal.exchangeTime = 0.5f;
                signal.enabled = true;
                // A 512 by 512 target and a solid red 32 by 32 stamp.
                TexturePainterTest stamp = Make.Add<Renderer>("Stamp Test").gameObject.AddComponent<TexturePainterTest>();
                stamp.texture = new Texture2D(512, 512);
                stamp.stampTexture = new Texture2D(32, 32);
                stamp.stampTexture.SetPixels32(Enumerable.Repeat(new Color32(255, 0, 0, 255), 32 * 32).ToArray());
                stamp.stampMaterial = new Material();
                Make.Rect("Loading Icon", canvas).gameObject.AddComponent<LoadingIcon>();
                Make.Add<SceneLoader>("Scene Loader");
            };
        }
    }
}
