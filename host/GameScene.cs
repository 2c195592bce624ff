// The "game" scene: the company (the Player object and the UI its scripts are wired to), the Sun,
// the camera rig, and the world. Each area of the game adds its part in a file of its own.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host {
    public partial class GameScene {
        /// <summary>
        /// Each field is set once by Build or by the Build helpers it calls. The other parts of the
        /// class read them, so the order of calls in Build decides when each field is safe to use.
        /// </summary>
        public GameObject Player, Sun, CameraRig, MainCamera, World;
        public Transform Canvas, BuildMenu;
        public resources Resources;
        public research Research;
        public loanSystem Loans;
        public businessProgress Business;
        public colorTheme Colors;
        public playerCamera CameraSystem;
        public mouseIcons Icons;
        public AudioSource Music;
        /// <summary>Windows that keep the cursor plain while open (mouseIcons.menuWindow).</summary>
        public List<GameObject> Windows = new List<GameObject>();

        /// <summary>
        /// Build sets up the whole scene in one pass, and the order of its steps is what keeps it
        /// working. Canvas, BuildMenu and World come first because almost every helper puts its
        /// objects under them. The Player's components come next, since BuildCamera already passes
        /// Resources to the camera. BuildCamera must run before BuildCompany, which needs Music,
        /// and before BuildColors, which needs CameraSystem. BuildBusiness makes the factory
        /// buttons that BuildStaff and BuildFactory later wire up.
        /// </summary>
        public void Build() {
            // The canvas has no parent, so it is a root object; every screen element hangs from it
            // or from BuildMenu.
            Transform canvas = Canvas = Ui("Canvas", null).transform;
            BuildMenu = Ui("BuildMenu", canvas).transform;
            // World must exist before BuildCamera, which places cameraTarget and Ground under it.
            World = Go("World");
            // Steam starts before the scripts that ask whether it is running.
            Go("SteamManager").Add<SteamManager>();
            Player = Go("Player", null, Vector3.zero, "Player");
            // The order of Start on the Player: resources, research, loanSystem, then the rest.
            Resources = Player.Add<resources>();
            Research = Player.Add<research>();
            Loans = Player.Add<loanSystem>();
            Business = Player.Add<businessProgress>();
            Colors = Player.Add<colorTheme>();
            Player.Add<SteamData>();
            // The score controller is not kept in a field; it is handed straight to BuildCompany,
            // which wires its windows and URLs.
            HSController scores = Player.Add<HSController>();
            Player.Add<Md5SumScript>();
            Player.Audio(); // the company's one-shots (buying, hiring)

            // BuildCompany makes robotWindow, defendButton and the spawns that BuildEvents adjusts
            // later. BuildResearch makes researchAlert, which BuildDetails finishes. BuildDetails
            // runs last because it adds tooltips to every button already under BuildMenu; a buy
            // button made after it gets no tooltip.
            BuildCamera();
            BuildCompany(scores);
            BuildResearch();
            BuildLoans();
            BuildBusiness();
            BuildColors();
            BuildSun();
            BuildBuildings();
            BuildStaff();
            BuildFactory();
            BuildEvents();
            BuildDetails();
            // Scene restore runs last, once everything it fills is in place.
            Player.Add<SaveSystem>();
            // This copies the list at this moment, so a window made through Window after this line
            // is not in menuWindow.
            Icons.menuWindow = Windows.ToArray();
        }

        /// <summary>
        /// If no part of the class implements one of these methods, its call in Build does nothing
        /// and the rest of the scene is still built.
        /// </summary>
        partial void BuildBuildings();
        partial void BuildStaff();
        partial void BuildFactory();
        partial void BuildEvents();
        partial void BuildDetails();

        /// <summary>
        /// The new window starts hidden under Canvas and is recorded in Windows. Panels made with
        /// Ui directly, such as EditOfficeMenu or DefendButton, are not recorded.
        /// </summary>
        public GameObject Window(string name) {
            GameObject w = Ui(name, Canvas, false);
            Windows.Add(w);
            return w;
        }

        /// <summary>A button with a second text at child 1 (its price or state), as the menus have.</summary>
        public static Button PriceButton(string name, Transform parent, string label, string price, Object target = null, string method = null, params object[] args) {
            // Button puts its label at child 0, and the "Price" label made next becomes child 1.
            // This is why GetChild(1) and Find("Price") elsewhere both find the price text; a
            // tooltip added later becomes child 2.
            Button b = Button(name, parent, label, target, method, args);
            Label("Price", b.transform, price);
            return b;
        }

        void BuildCamera() {
            // playerCamera takes the camera's world forward as its zoom axis in the rig, so the rig
            // stays unturned; the camera looks down 45 degrees from 25 away, its starting zoom.
            CameraRig = Go("CameraRig", null, new Vector3(0, 0, 0));
            // 17.6777 is 25 times sin 45 degrees, so at the 45-degree tilt on the next line the
            // camera sits 25 units from the rig along its view. That distance lies between
            // MinimumDistance 10 and MaximumDistance 60.
            MainCamera = Go("Main Camera", CameraRig.transform, new Vector3(0, 17.6777f, -17.6777f), "MainCamera");
            MainCamera.transform.localRotation = Quaternion.Euler(45, 0, 0);
            MainCamera.Add<Camera>();
            // The game's music plays from the camera (the robot's dance swaps its clip).
            Music = MainCamera.Audio(Clip("music", 180), true);
            // Build writes Icons.menuWindow at its end, so this must run before that line.
            Icons = MainCamera.Add<mouseIcons>();
            Icons.cursorEntity = new Texture2D { name = "cursorEntity" };
            Icons.cursorDrag = new Texture2D { name = "cursorDrag" };
            Icons.cursorEasterEgg = new Texture2D { name = "cursorEasterEgg" };
            CameraSystem = CameraRig.Add<playerCamera>();
            // The camera's target starts at the world origin, where the rig stands.
            CameraSystem.Center = Go("cameraTarget", World.transform).transform;
            CameraSystem.player = Resources;
            CameraSystem.MinimumDistance = 10;
            CameraSystem.MaximumDistance = 60;
            CameraSystem.ScrollModifier = 10;
            CameraSystem.Damping = 2;
            CameraSystem.ghost = new Material { name = "ghost" };
            CameraSystem.wall = new Material { name = "wall" };
            CameraSystem.glass = new Material { name = "glass" };
            CameraSystem.elevatorDoors = new Material { name = "elevatorDoors" };
            // The edit menu is made with Ui, not Window, so it is not one of the Windows that keep
            // the cursor plain.
            GameObject edit = CameraSystem.editOfficeMenu = Ui("EditOfficeMenu", Canvas, false);
            Button("ExitEdit", edit.transform, "EXIT", CameraSystem, "exit");
            Button("FloorUp", edit.transform, "UP", CameraSystem, "up");
            Button("FloorDown", edit.transform, "DOWN", CameraSystem, "down");
            // A box 1 high centred at y -0.5 has its top face at y 0, the height the build plates
            // are placed at.
            Ground("Ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));
        }

        /// <summary>
        /// Ground gives the box both its collider and a renderer, and tags it "Ground".
        /// </summary>
        public GameObject Ground(string name, Vector3 position, Vector3 size) {
            GameObject g = Box(name, World.transform, position, size, "Ground");
            g.Add<MeshRenderer>();
            return g;
        }

        /// <summary>
        /// Music must already be set by BuildCamera, because it is handed to the company here and
        /// to the sound button below.
        /// </summary>
        void BuildCompany(HSController scores) {
            resources r = Resources;
            r.player = Music;
            r.scoreSystem = scores;
            r.SteamProgress = Player.GetComponent<SteamData>();
            r.companyColors = Colors;
            r.loans = Loans;
            r.epic_mode_music = Clip("epic_mode_music", 180);
            r.ufo_music = Clip("ufo_music", 60);
            r.dinosaur_music = Clip("dinosaur_music", 60);
            r.totalmoney = Label("Money", Canvas, "$10,000");
            r.totalWorkers = Label("Workers", Canvas, "0");
            r.companyName = Label("CompanyName", Canvas);
            HighScore score = r.score = Ui("Score", Canvas).Add<HighScore>();
            score.scoreText = Label("Text", score.transform, "0");
            r.happySlider = Slider("HappySlider", Canvas, 0);
            r.backgrounds = Many(2, i => Ui("Background" + i, Canvas).Add<Image>());

            GameObject daily = r.moneyWindow = Window("DailyWindow");
            r.spentMoney = Label("Spent", daily.transform);
            r.incomeMoney = Label("Income", daily.transform);
            r.totalMoneyDailyText = Label("Total", daily.transform);
            Button("CloseDaily", daily.transform, "OK", r, "CloseDailyWindow");

            GameObject bankrupt = r.bankruptWindow = Window("BankruptWindow");
            r.gameOverSlider = Slider("GameOverSlider", bankrupt.transform, 100);
            r.saveMeButton = Button("SaveMe", bankrupt.transform, "SAVE ME", r, "SaveCompany").gameObject;

            soundButton sound = Ui("MusicButton", Canvas).Add<soundButton>();
            r.musicButton = sound.gameObject;
            sound.text = Label("Text", sound.transform, "MUSIC ON");
            // Every click passes Music to OnOff as its argument.
            sound.gameObject.Add<UnityEngine.UI.Button>().onClick.AddCall(sound, "OnOff", Music);
            // The player's own click also tells the company (the game's own onClick.Invoke calls do not).
            sound.gameObject.Add<UnityEngine.EventSystems.EventTrigger>().pointerClick.AddCall(r, "MusicStatus");
            r.defendButton = Ui("DefendButton", Canvas, false);
            r.employeeContent = Ui("EmployeeContent", Canvas);
            r.workerWindow = Window("WorkerWindow");
            r.robotWindow = Window("RobotWindow");
            r.danceLightImage = Ui("DanceLight", Canvas, false);
            // A new company starts at height level 0 (two floors), as building.cs and research.cs expect.
            r.ResearchHeight = 0;
            // Three level markers stand at heights 3, 6 and 9 (3 + 3 * i) above z 30. All of them
            // start hidden.
            r.height = Many(3, i => Go("HeightLevel" + i, World.transform, new Vector3(0, 3 + 3 * i, 30)));
            foreach (GameObject h in r.height) h.SetActive(false);
            r.companyExpansion = Go("CompanyExpansion", World.transform);
            r.companyExpansion.SetActive(false);
            // This empty array holds the field until BuildFactoryPlates replaces it with its ten
            // plates, factories first and then cranes.
            r.factoryPlates = new GameObject[0];
            // BuildEvents later moves these spawns: the UFO spawn to (-14, 4, -14), and the
            // dinosaur spawn to (6, 0, -4) with the tag DinoSpawn.
            r.ufoSpawns = new[] { Go("UfoSpawn", World.transform, new Vector3(-40, 30, 40)) };
            r.dinoSpawns = new[] { Go("DinoSpawn", World.transform, new Vector3(40, 0, 40)) };
            // Index 0 sits at x -12 and index 1 at x 12. BuildEvents raises each spawn by 0.5 and
            // picks its Left or Right waypoint from the sign of x.
            r.robotSpawn = Many(2, i => Go(i == 0 ? "RobotSpawnLeft" : "RobotSpawnRight", World.transform, new Vector3(i == 0 ? -12 : 12, 0, -8)));
            foreach (GameObject s in r.robotSpawn) s.Add<robotSpawn>();
            // These stay empty and hidden here; BuildRoad gives them their collider, renderer,
            // traffic and lane.
            r.policeCar = Go("PoliceCarEpic", World.transform);
            r.ambulance = Go("Ambulance", World.transform);
            r.fireTruck = Go("FireTruck", World.transform);
            foreach (GameObject v in new[] { r.policeCar, r.ambulance, r.fireTruck }) v.SetActive(false);
            // The car AddMoney sends out now and then (traffic.SetActive); the traffic area gives it its road.
            r.funnyCarPeople = Go("FunnyCarPeople", World.transform);
            r.funnyCarPeople.Add<MeshRenderer>();
            // Vehicle in BuildRoad looks for an existing traffic component before adding one, so
            // this one is reused there.
            traffic funny = r.funnyCarPeople.Add<traffic>();
            // Both flags are set true in one assignment.
            funny.car = funny.special = true;
            r.funnyCarPeople.SetActive(false);

            // The version corner: the special edition (listed Steam accounts) signs it and turns it gold.
            steamPlayer edition = Ui("Version", Canvas).Add<steamPlayer>();
            edition.game = true;
            edition.background = edition.gameObject.Add<Image>();
            edition.version = Label("Text", edition.transform, "VERSION 1.0");
            edition.signature = Ui("Signature", Canvas, false);

            GameObject multiplayer = scores.multiplayerWindow = Window("MultiplayerWindow");
            scores.ScoreBoardPanel = Ui("ScoreBoardPanel", multiplayer.transform);
            Button("Leaderboard", Canvas, "LEADERBOARD", scores, "OpenClose");
            Button("CloseLeaderboard", multiplayer.transform, "CLOSE", scores, "CloseWindow");
            // Both URLs share the same server root. The add URL ends in "?" ready for its query.
            scores.addScoreURL = Scenes.ScoreServer + "addscore.php?";
            scores.highscoreURL = Scenes.ScoreServer + "display.php";
        }

        /// <summary>
        /// The research script gets Loans as its loanWindow, so loanSystem must already be on the
        /// Player. Its three progress sliders have maxima of 6000, 12000 and 3000, and they start
        /// hidden.
        /// </summary>
        void BuildResearch() {
            research s = Research;
            s.player = Resources;
            s.loanWindow = Loans;
            GameObject window = s.companyWindow = Window("ResearchWindow");
            Button("Research", Canvas, "RESEARCH", s, "OpenCloseWindow");
            Button("CloseResearch", window.transform, "CLOSE", s, "CloseWindow");
            s.companyButton = PriceButton("UpgradeCompany", window.transform, "COMPANY", "UPGRADE COMPANY", s, "upgradeCompany");
            s.sizeButton = PriceButton("UpgradeSize", window.transform, "SIZE", "UPGRADE SIZE", s, "upgradeCompanySize");
            s.heightButton = PriceButton("UpgradeHeight", window.transform, "HEIGHT", "UPGRADE HEIGHT", s, "upgradeHeight");
            s.companyResearchSlider = Slider("CompanyResearch", window.transform, 6000);
            s.companySizeResearchSlider = Slider("SizeResearch", window.transform, 12000);
            s.heightResearchSlider = Slider("HeightResearch", window.transform, 3000);
            foreach (Slider sl in new[] { s.companyResearchSlider, s.companySizeResearchSlider, s.heightResearchSlider }) sl.gameObject.SetActive(false);
            s.level = Label("Level", Canvas, "LEVEL 0");
            // The alert starts hidden; BuildDetails gives it its image, pulse script and "NEW"
            // text.
            s.researchAlert = Ui("ResearchAlert", Canvas, false);
            GameObject signBoard = Go("UpgradeSignBoard", World.transform, new Vector3(0, 8, 30));
            // The sign board carries its own audio source and starts inactive along with
            // everything under it.
            signBoard.Audio(Clip("levelup", 2));
            signBoard.SetActive(false);
            s.upgradeSign = Ui("UpgradeSign", signBoard.transform);
            Label("SignName", s.upgradeSign.transform);
            Label("SignSlogan", s.upgradeSign.transform);
            Label("SignLevel", s.upgradeSign.transform);
            s.fireworks = Go("Fireworks", World.transform, new Vector3(0, 10, 30)).Add<ParticleSystem>();
            s.fireworks.playOnAwake = false;
        }

        /// <summary>
        /// All three loan buttons start showing LOCKED and cannot be clicked. Their sliders have
        /// maxima of 55000, 120000 and 580000 and start hidden.
        /// </summary>
        void BuildLoans() {
            loanSystem l = Loans;
            l.player = Resources;
            GameObject window = l.loanWindow = Window("LoanWindow");
            Button("Loans", Canvas, "LOANS", l, "OpenCloseWindow");
            Button("CloseLoans", window.transform, "CLOSE", l, "CloseWindow");
            l.button1 = PriceButton("Loan50", window.transform, "LOAN 50K", "LOCKED", l, "Loan50");
            l.button2 = PriceButton("Loan100", window.transform, "LOAN 100K", "LOCKED", l, "Loan100");
            l.button3 = PriceButton("Loan1000", window.transform, "LOAN 500K", "LOCKED", l, "Loan1000");
            foreach (Button b in new[] { l.button1, l.button2, l.button3 }) b.interactable = false;
            l.loanSlider1 = Slider("LoanSlider1", window.transform, 55000);
            l.loanSlider2 = Slider("LoanSlider2", window.transform, 120000);
            l.loanSlider3 = Slider("LoanSlider3", window.transform, 580000);
            foreach (Slider s in new[] { l.loanSlider1, l.loanSlider2, l.loanSlider3 }) s.gameObject.SetActive(false);
        }

        /// <summary>
        /// The second progress image also works as the upgrade button and starts non-interactable.
        /// The train light starts hidden; BuildRail later tags it and moves it to the end of the
        /// rail.
        /// </summary>
        void BuildBusiness() {
            businessProgress b = Business;
            GameObject window = b.businessWindow = Window("BusinessWindow");
            Button("Business", Canvas, "BUSINESS", b, "OpenCloseWindow");
            Button("CloseBusiness", window.transform, "CLOSE", b, "CloseWindow");
            b.progress1 = Ui("Progress1", window.transform).Add<Image>();
            b.progress1.fillAmount = 0;
            b.progress2 = Ui("Progress2", window.transform).Add<Image>();
            b.progress2.fillAmount = 0;
            Button upgrade = b.progress2.gameObject.Add<UnityEngine.UI.Button>();
            upgrade.interactable = false;
            upgrade.onClick.AddCall(b, "UpgradeBusiness");
            b.buttonTypeText = Label("ButtonTypeText", window.transform, "OFFICES").gameObject;
            b.buttonMainText = Label("ButtonMainText", window.transform, "LEVEL UP").gameObject;
            b.boxTypeText = Label("BoxTypeText", window.transform, "FACTORY").gameObject;
            b.boxLevelText = Label("BoxLevelText", window.transform, "LEVEL 5").gameObject;
            b.boxMainText = Label("BoxMainText", window.transform, "LOCKED").gameObject;
            b.TrainLight = Go("TrainLight", World.transform, new Vector3(30, 3, -20));
            b.TrainLight.SetActive(false);
            // These three buttons go into BuildMenu locked and without placers. BuildFactoryPlates
            // and BuildHiring add the placers later and find the price text by the name "Price".
            b.FactoryButton = PriceButton("FactoryButton", BuildMenu, "FACTORY", "LOCKED");
            b.FactoryWorkerButton = PriceButton("FactoryWorkerButton", BuildMenu, "FACTORY WORKER", "LOCKED");
            b.CraneButton = PriceButton("CraneButton", BuildMenu, "CRANE", "LOCKED");
            foreach (Button btn in new[] { b.FactoryButton, b.FactoryWorkerButton, b.CraneButton }) btn.interactable = false;
        }

        void BuildColors() {
            colorTheme c = Colors;
            c.player = Resources;
            c.cameraSystem = CameraSystem;
            string[] names = { "Neutral", "Blue", "Orange", "Red", "Green", "GOLD" };
            // Each name forms both the object and the method name. For example, i = 5 gives object
            // ColorGOLD, method ClickGOLD and label GOLD, and i = 1 gives ColorBlue, ClickBlue and
            // BLUE.
            c.buttons = Many(6, i => Button("Color" + names[i], Canvas, names[i].ToUpper(), c, "Click" + names[i]));
            foreach (Button b in c.buttons) b.interactable = false;
        }

        void BuildSun() {
            // The sun sits 50 units up and is turned 50 degrees down and -30 degrees around. It
            // also carries an audio source beside its dayNight clock.
            Sun = Go("Sun", World.transform, new Vector3(0, 50, 0), "Sun");
            Sun.transform.rotation = Quaternion.Euler(50, -30, 0);
            Sun.Add<Light>();
            Sun.Audio();
            dayNight clock = Sun.Add<dayNight>();
            clock.budgetSystem = Resources;
            clock.cashSound = Clip("cash", 1);
            clock.timeText = Label("Time", Canvas, "6:40");
            clock.dayText = Label("Day", Canvas, "DAY 0");
        }
    }
}
