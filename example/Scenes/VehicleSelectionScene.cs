// The vehicle_selection scene: the main menu.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Host
    {
        static void AddVehicleSelection()
        {
            scenes["vehicle_selection"] = () =>
            {
                RectTransform canvas = Make.Canvas("Canvas");
                Make.Text("Title", canvas, "main_menu");
                Money();

                RectTransform options = Make.Rect("Options", canvas);
                OptionsMenu menu = options.gameObject.AddComponent<OptionsMenu>();
                Make.Text("Options Title", options, "options");
                Make.Text("Music Label", options, "music");
                menu.musicVolumeSlider = Make.Rect("Music Volume", options).gameObject.AddComponent<Slider>();
                Make.Text("Sounds Label", options, "sounds");
                menu.soundsVolumeSlider = Make.Rect("Sounds Volume", options).gameObject.AddComponent<Slider>();
                Make.Text("Language Label", options, "language");
                string[] names = { "english", "portuguese", "spanish" };
                for (int i = 0; i < names.Length; i++)
                {
                    int language = i;
                    Make.Button(names[i], options, () => menu.SetLanguage(language));
                }
                Make.Button("Quit", options, menu.QuitGame, "quit");
            };
        }

        // The balance, on a canvas of its own: its text is a number, not a tag to translate.
        public static MoneyGUI Money()
        {
            MoneyGUI money = Make.Rect("Money").gameObject.AddComponent<MoneyGUI>();
            money.moneyText = Make.Text("Money Text", money.transform);
            money.moneyImage = Make.Image("Money Icon", money.transform);
            money.showEffectWhenAdding = true;
            return money;
        }
    }
}
