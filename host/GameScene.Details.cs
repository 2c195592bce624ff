// The game scene's screen details: tooltips on the buy buttons, the news tickers, the random
// quote and billboard signs, the research alert's pulse, the message window, the game menu and the
// tinted props.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host {
    public partial class GameScene {
        static readonly string[] Headlines = {
            "Office rents reach a new high", "Local company hires its hundredth worker",
            "Strange lights seen over the city", "Coffee prices double overnight",
            "Economists expect a busy year", "Museum misses one of its dinosaurs",
        };
        static readonly string[] Quotes = {
            "Time is money.", "Work hard, play hard.", "The customer is always right.", "Think big, start small.",
        };
        static readonly string[] Slogans = { "YOUR AD HERE", "BUY MORE", "WORK SMARTER", "OPEN 24/7" };

        partial void BuildDetails() {
            // A tooltip on every buy button, whichever area made it: its box is child 2, after the
            // button's label and price.
            foreach (Button b in Under(BuildMenu).Select(t => t.GetComponent<Button>()).Where(b => b != null).ToList()) {
                GameObject box = Ui("Info", b.transform, false);
                Label("Text", box.transform, b.transform.GetChild(0).GetComponent<Text>().text);
                b.gameObject.Add<infoText>().textBox = box;
            }

            // The news bar: three tickers a third of the loop apart, each knowing the others.
            Transform bar = Ui("NewsBar", Canvas).transform;
            Text[] tickers = Many(3, i => Label("News" + (i + 1), bar));
            for (int i = 0; i < tickers.Length; i++) {
                RectTransform rt = (RectTransform)tickers[i].transform;
                Vector2 shift = new Vector2(1043f / 3 * i, 0);
                rt.offsetMax = new Vector2(643, 7.5f) - shift;
                rt.offsetMin = new Vector2(420.36f, -9.04f) - shift;
                newsText n = tickers[i].gameObject.Add<newsText>();
                n.text = tickers;
                n.news = Headlines;
            }

            Label("Quote", Canvas).gameObject.Add<randomText>().randomQuotes = Quotes;
            randomSignText signs = Go("Billboards", World.transform).Add<randomSignText>();
            signs.randomText = Slogans;
            signs.SignText = Many(2, i => {
                GameObject board = Go("Billboard" + i, signs.transform, new Vector3(-30 + 60 * i, 8, 40));
                board.Add<billboardPlane>();
                return Label("SignText", board.transform);
            });

            GameObject alert = Research.researchAlert;
            alert.Add<Image>();
            alert.Add<alertColors>().alertText = new[] { Label("Text", alert.transform, "NEW") };

            messages inbox = Ui("Messages", Canvas).Add<messages>();
            GameObject messageWindow = inbox.messageWindow = Window("MessageWindow");
            Label("Text", messageWindow.transform, "Welcome to your new company!");
            inbox.gameObject.Add<Button>().onClick.AddCall(inbox, "OpenClose");
            Button("CloseMessages", messageWindow.transform, "CLOSE", inbox, "CloseWindow");

            menuButton menu = Ui("MenuButton", Canvas).Add<menuButton>();
            GameObject gameMenu = Window("GameMenu");
            menu.buildHeight = Ui("BuildHeight", Canvas, false);
            menu.gameObject.Add<Button>().onClick.AddCall(menu, "OpenClose", gameMenu);
            Button("CloseMenu", gameMenu.transform, "CLOSE", menu, "OpenClose", gameMenu);

            // Props keep a tint saved under their name.
            for (int i = 0; i < 2; i++) {
                GameObject prop = Go("Prop" + i, World.transform, new Vector3(-20 + 40 * i, 0, -20));
                prop.Add<MeshRenderer>();
                prop.Add<randomColor>().colors = new[] { prop };
            }
        }

        static System.Collections.Generic.IEnumerable<Transform> Under(Transform t) =>
            t.Cast<Transform>().SelectMany(c => new[] { c }.Concat(Under(c)));
    }
}
