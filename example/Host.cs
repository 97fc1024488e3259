// The start: a console host that plays the engine's part. It builds the scenes the game names, starts
// the player on the first one and turns typed commands into what a finger would do on the phone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    public static partial class Host
    {
        /// <summary>
        /// Scene builders keyed by scene name; the partial files fill it from the static
        /// constructor, and Start hands the whole table to Player.Start.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>
        /// Cache behind Asset, keyed by string; Start clears it, so every prefab and collection is
        /// rebuilt once per start and then shared by every scene load after it.
        /// </summary>
        static readonly Dictionary<string, object> assets = new Dictionary<string, object>();

        /// <summary>
        /// Runs once, before Host is first used, so every scene builder is registered before Start
        /// or Main reads scenes; each Add method writes its own keys.
        /// </summary>
        static Host()
        {
            AddMenuScenes();
            AddVehicleSelection();
            AddMaps();
            AddGarage();
        }

        public static void Start(string dataFolder)
        {
            // Cleared before the player starts, so no prefab from an earlier start carries over
            // into the scenes of this one.
            assets.Clear();
            Player.Start(scenes, "splash", dataFolder);
            string[] packs = { "first", "second", "third", "fourth", "fifth", "sixth" };
            // Pack i is priced at 2^i minus one cent: i = 0 gives "$0.99", i = 3 gives "$7.99", i
            // = 5 gives "$31.99"; the invariant culture keeps the dot as the decimal separator on
            // any machine.
            for (int i = 0; i < packs.Length; i++)
                UnityPurchasing.catalogue[packs[i] + "_pack_of_coins"] = "$" + ((1 << i) - 0.01).ToString("0.00", CultureInfo.InvariantCulture);
            RewardBasedVideoAd.hostReward = new Reward { Type = "coins", Amount = 500 };
        }

        // Prefabs and collections are assets: built once a start, kept across scene loads.
        public static T Asset<T>(string key, Func<T> build)
        {
            // Builds only on a miss and stores the result before returning; the cast throws
            // InvalidCastException if the key was first stored with another type.
            if (!assets.TryGetValue(key, out object asset))
                assets[key] = asset = build();
            return (T)asset;
        }

        /// <summary>
        /// The data folder is the first argument, or driving-game under the local application data
        /// folder; the loop ends when Player.quit is set or input runs out, and Main returns 0.
        /// </summary>
        public static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "driving-game");
            Start(folder);
            PrintScreen();
            string line;
            while (!Player.quit && (line = Console.ReadLine()) != null)
            {
                // Blank lines are skipped without an echo or a redraw.
                if (line.Trim().Length == 0)
                    continue;
                Console.WriteLine("> " + line);
                // The load counter is read before the command, so a scene load caused by it can be
                // spotted afterwards.
                int loads = Player.sceneLoads;
                try
                {
                    // Empty entries are dropped, so extra spaces between words are harmless; the
                    // line is trimmed and non-empty, so words[0] exists.
                    Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException || e is TargetInvocationException)
                {
                    // These errors are printed and the loop goes on, and any other exception ends
                    // the program; for a TargetInvocationException from Tap's Invoke, the inner
                    // exception's message is shown.
                    Console.WriteLine("  ?? " + (e.InnerException ?? e).Message);
                }
                // The engine draws a newly loaded scene only after its first frame.
                if (Player.sceneLoads != loads)
                    Player.Frame();
                PrintScreen();
            }
            // When input ends without a quit, the game gets the same Application.Quit as the quit
            // command.
            if (!Player.quit)
                Application.Quit();
            return 0;
        }

        /// <summary>
        /// wait and quit run at once, outside any frame; every other command becomes act and runs
        /// inside one Player.Frame. An unknown first word is read as "Type.Method [arg]".
        /// </summary>
        public static void Command(string[] words)
        {
            Action act;
            switch (words[0])
            {
                case "wait":
                    // Seconds are parsed in the invariant culture, so "wait 2.5" runs two and a
                    // half seconds.
                    Player.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    return;
                case "quit":
                    Application.Quit();
                    return;
                case "pause":
                    act = () => Player.SendToAll("OnApplicationPause", true);
                    break;
                case "click":
                    act = () =>
                    {
                        // Every IPointerClickHandler on the first object with that name gets its
                        // own fresh PointerEventData.
                        foreach (IPointerClickHandler h in Active(words[1]).GetComponents<IPointerClickHandler>())
                            h.OnPointerClick(new PointerEventData());
                    };
                    break;
                case "swipe":
                    act = () => Active(words[1]).GetComponent<ScrollRect>().Drag(float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "touch":
                    act = () =>
                    {
                        // The mouse position is set, and the touch list is replaced by a single
                        // touch at that point, so only one finger is ever down.
                        Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                        Input.touches.Clear();
                        Input.touches.Add(new Touch { position = Input.mousePosition });
                    };
                    break;
                case "release":
                    act = Input.touches.Clear;
                    break;
                default:
                    // words[1] is the optional argument; it is null when absent.
                    act = () => Tap(words[0], words.Length > 1 ? words[1] : null);
                    break;
            }
            // Input is handled within a frame, after the new objects' Start, as the engine's event system does.
            Exception failed = null;
            // Errors are caught inside the callback so Player.Frame returns normally, then
            // rethrown so Main reports them.
            Player.Frame(() =>
            {
                try
                {
                    act();
                }
                catch (Exception e)
                {
                    failed = e;
                }
            });
            if (failed != null)
                throw failed;
        }

        public static GameObject Active(string name)
        {
            // The first object with a matching name wins; none gives an ArgumentException, which
            // Main prints.
            return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name)
                ?? throw new ArgumentException("no active object " + name);
        }

        /// <summary>
        /// target is "Type.Method", e.g. "PauseMenu.Resume"; the type is looked up in the assembly
        /// that holds MainMenuUI.
        /// </summary>
        static void Tap(string target, string arg)
        {
            string[] parts = target.Split('.');
            Type type = typeof(MainMenuUI).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no type " + parts[0]);
            // The first search finds active components; the fallback also walks the inactive
            // children of the found transforms, which reaches hidden menus.
            Object component = Object.FindObjectsOfType<Component>().FirstOrDefault(c => type.IsInstanceOfType(c))
                ?? Object.FindObjectsOfType<Transform>().SelectMany(t => t.GetComponentsInChildren<Component>(true)).FirstOrDefault(c => type.IsInstanceOfType(c))
                ?? throw new ArgumentException("no active " + parts[0]);
            MethodInfo method = type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance) ?? throw new ArgumentException("no method " + target);
            ParameterInfo[] p = method.GetParameters();
            // Only a method's first parameter is filled, from arg through Convert.ChangeType: for
            // an int parameter, "2" becomes 2. A method with no parameters ignores arg.
            method.Invoke(component, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) });
        }

        /// <summary>
        /// Prints the scene name in brackets, then the non-empty texts under each root, then the
        /// GUI labels.
        /// </summary>
        public static void PrintScreen()
        {
            Console.WriteLine("[" + Player.activeScene + "]");
            foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                PrintTexts(root);
            foreach (string label in GUI.labels)
                Console.WriteLine("  gui: " + label);
        }

        static void PrintTexts(Transform t)
        {
            // An inactive object hides its whole subtree, so texts inside closed menus are not
            // printed.
            if (!t.gameObject.activeSelf)
                return;
            Text text = t.GetComponent<Text>();
            if (text != null && text.text.Length > 0)
                Console.WriteLine("  " + t.name + ": " + text.text);
            for (int i = 0; i < t.childCount; i++)
                PrintTexts(t.GetChild(i));
        }
    }
}
