// The game's scenes, built in code in their plainest working form: only the objects, components,
// tags, field values and UI listeners that the scripts look up or that a job needs.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host {
    public static partial class Scenes {
        /// <summary>The score server (setting SCORE_SERVER), never the address in the code.</summary>
        public static string ScoreServer {
            get {
                // An empty or unset SCORE_SERVER falls back to the built-in default.
                string s = Environment.GetEnvironmentVariable("SCORE_SERVER");
                s = string.IsNullOrEmpty(s) ? "http://127.0.0.1:8090/" : s;
                // A trailing slash is added when missing, so callers can append a path directly: a
                // value ending in "/scores" becomes "/scores/".
                return s.EndsWith("/") ? s : s + "/";
            }
        }

        static bool registered;

        public static void Register() {
            // The flag makes Register run only once, so scenes and prefabs are never registered
            // twice.
            if (registered) return;
            registered = true;
            Engine.RegisterScene("splash", Splash);
            Engine.RegisterScene("menu", Menu);
            Engine.RegisterScene("newgame", NewGame);
            Engine.RegisterScene("gameover", GameOver);
            // The game scene is built by a new GameScene object on each load, so nothing from an
            // earlier game's builder carries over.
            Engine.RegisterScene("game", () => new GameScene().Build());
            Prefabs.Register();
        }

        static void Splash() {
            Go("Splash").Add<splashScreen>();
        }

        static GameObject MainCamera(Vector3 position, Vector3 euler) {
            // Tagged "MainCamera" so that Camera.main finds it, which the shell's point command
            // needs.
            GameObject cam = Go("Main Camera", null, position, "MainCamera");
            cam.transform.rotation = Quaternion.Euler(euler);
            cam.Add<Camera>();
            return cam;
        }

        static void Menu() {
            // The menu scene holds its own SteamManager, so the Steam API starts when the menu
            // loads.
            Go("SteamManager").Add<SteamManager>();
            GameObject cam = MainCamera(new Vector3(0, 10, -10), new Vector3(45, 0, 0));
            cam.Add<moveCamera>();
            // The music source is kept so the sound button can be given it as OnOff's argument.
            AudioSource musicSource = Go("Music").Audio(Clip("menu_music", 120), true);

            Transform canvas = Ui("Canvas", null).transform;
            steamPlayer greeting = Ui("Steam", canvas).Add<steamPlayer>();
            greeting.hello = Label("Hello", canvas);

            // This loadScene on "Scenes" only serves the Quit button; the New Game button carries
            // its own.
            loadScene start = Go("Scenes").Add<loadScene>();
            Button newGame = Button("NewGame", canvas, "NEW GAME");
            // The button's own loadScene targets "newgame" with continueButton set, and its click
            // calls enterStart.
            loadScene startButton = newGame.gameObject.Add<loadScene>();
            startButton.scene = "newgame";
            startButton.continueButton = true;
            newGame.onClick.AddCall(startButton, "enterStart");
            Button("Quit", canvas, "QUIT", start, "Quit");

            soundButton sound = Ui("MusicButton", canvas).Add<soundButton>();
            // OnOff receives the music source as its argument; the MUSIC ON label is a child of
            // the button.
            sound.gameObject.Add<UnityEngine.UI.Button>().onClick.AddCall(sound, "OnOff", musicSource);
            sound.text = Label("Text", sound.transform, "MUSIC ON");

            // The settings panel starts hidden and is opened and closed by calling SetActive with
            // true or false.
            GameObject settings = Ui("Settings", canvas, false);
            Button("SettingsButton", canvas, "SETTINGS", settings, "SetActive", true);
            Button("CloseSettings", settings.transform, "CLOSE", settings, "SetActive", false);
            // One button per quality level, each with its own gameSettings, labelled in upper
            // case; a level named "Low" shows as "LOW".
            foreach (string level in QualitySettings.names) {
                Button b = Button(level, settings.transform, level.ToUpper());
                b.onClick.AddCall(b.gameObject.Add<gameSettings>(), "ChangeQuality");
            }
            gameSettings screen = Ui("Screen", settings.transform).Add<gameSettings>();
            Dropdown resolution = Ui("Resolution", settings.transform).Add<Dropdown>();
            // Seven fixed sizes; each change passes the dropdown to ChangeResolution on the shared
            // Screen component, and Apply then calls SetResolution on that same component.
            resolution.options.AddRange(new[] { "800x600", "1024x768", "1136x640", "1280x768", "1680x1024", "1920x1080", "1920x1280" });
            resolution.onValueChanged.AddCall(screen, "ChangeResolution", resolution);
            Button("Apply", settings.transform, "APPLY", screen, "SetResolution");
            Button("Fullscreen", settings.transform, "FULLSCREEN", screen, "SetFullscreen");

            // The clickable props of the menu; the last one counts clicks toward the easter egg.
            GameObject window = Ui("EasterEggWindow", canvas, false);
            Button("CloseEasterEgg", window.transform, "CLOSE", window, "SetActive", false);
            // Three unit cubes at x = -4, 0 and 4 for i = 0, 1, 2, each with its own audio source
            // and two click clips.
            for (int i = 0; i < 3; i++) {
                GameObject prop = Box("Prop" + i, null, new Vector3(-4 + 4 * i, 0.5f, 0), Vector3.one);
                prop.Audio();
                clickObject click = prop.Add<clickObject>();
                click.clips = Many(2, n => Clip("click" + n, 0.3f));
                // Only the third prop (x = 4) counts toward the egg; ten clicks are needed before
                // its window is meant to open.
                if (i == 2) {
                    click.EasterEgg = true;
                    easterEggs egg = prop.Add<easterEggs>();
                    egg.EasterEggWindow = window;
                    egg.neededClicks = 10;
                }
            }
        }

        static void NewGame() {
            MainCamera(new Vector3(0, 10, -10), new Vector3(45, 0, 0));
            Transform canvas = Ui("Canvas", null).transform;
            loadScene scenes = Go("Scenes").Add<loadScene>();
            scenes.scene = "game";
            GameObject field = Ui("CompanyName", canvas);
            Text name = Label("Text", field.transform);
            // setCompanyName is given the name label and is added first, so it runs before
            // ChangeScene, which is added on the next line.
            Button create = Button("Create", canvas, "CREATE", scenes, "setCompanyName", name);
            create.onClick.AddCall(scenes, "ChangeScene");
            createGame form = Go("CreateGame").Add<createGame>();
            form.companyName = name;
            form.button = create.gameObject;

            gamemode mode = Go("GameMode").Add<gamemode>();
            Button("EpicMode", canvas, "EPIC MODE", mode, "setModeOn");
            Button("NormalMode", canvas, "NORMAL MODE", mode, "setModeOff");
            // Brutal mode: two toggles of one group, both reporting to switchMode.
            Toggle brutalOn = Toggle("BrutalOn", canvas, "BRUTAL", false);
            Toggle brutalOff = Toggle("BrutalOff", canvas, "NORMAL", true);
            brutalOn.onValueChanged.AddCall(scenes, "switchMode", brutalOn);
            brutalOn.onValueChanged.AddListener(on => { if (on) brutalOff.isOn = false; });
            brutalOff.onValueChanged.AddCall(scenes, "switchMode", brutalOff);
            brutalOff.onValueChanged.AddListener(on => { if (on) brutalOn.isOn = false; });
            loadScene back = Go("BackScene").Add<loadScene>();
            back.scene = "menu";
            Button("Back", canvas, "BACK", back, "ChangeScene");
        }

        static void GameOver() {
            MainCamera(new Vector3(0, 10, -10), new Vector3(45, 0, 0));
            Transform canvas = Ui("Canvas", null).transform;
            HighScore points = Go("HighScore").Add<HighScore>();
            // highScoreMenu marks this HighScore as the game-over display, which writes to the
            // Points label.
            points.highScoreMenu = true;
            points.highScoreText = Label("Points", canvas);
            Go("DeleteGame").Add<DeleteGame>().GameOver = true;
            Button menu = Button("Menu", canvas, "MAIN MENU");
            loadScene toMenu = menu.gameObject.Add<loadScene>();
            toMenu.scene = "menu";
            // The main-menu button's loadScene goes to "menu" with gameOver set and is triggered
            // through Click.
            toMenu.gameOver = true;
            menu.onClick.AddCall(toMenu, "Click");
        }
    }
}
