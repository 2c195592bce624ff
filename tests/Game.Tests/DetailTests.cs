/*
 * Checks the game's small feedback to the player: the cursor over a worker, the worker window and
 * its promote popup, and button tooltips. It also covers news tickers that stop under the pointer
 * and wrap, the menus and message window, the floating cost popup that rises and fades, and a prop
 * tint kept in PlayerPrefs across a restart. Both tests buy an office first and then step frames
 * through Play, reading UI state by object path.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests {
    public class DetailTests {
        /// <summary>
        /// Returns a ticker's RectTransform offsetMax, whose x shows how far the ticker has
        /// scrolled left.
        /// </summary>
        static Vector2 OffsetMax(string ticker) => ((RectTransform)Object(ticker).transform).offsetMax;

        [Fact]
        public void CursorEffectTooltipsTickersTextsAndWindowsAnswerThePlayer() {
            using Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMoney", 10000));
            // The office takes $4,500 of the $10,000. The worker is hired at OfficeDesk1, and 11
            // frames run before his object is looked up.
            play.Do("frames 1", "click OfficeButton", "point Plate3", "press left", "frames 1",
                "click WorkerButton", "point Floor0/OfficeDesk1", "press left", "frames 11");
            string worker = Get<resources>("Player").hiredWorkers[0].name;
            play.Do("point " + worker, "frames 1");
            Assert.Equal("cursorEntity", Cursor.current.name);
            play.Do("point Ground", "frames 1");
            Assert.Null(Cursor.current);
            // A right press on the worker opens his window. The Promote popup exists after the
            // click and is gone after 52 more frames and CloseWorker.
            play.Do("point " + worker, "press right", "click PromoteWorker", "frames 1");
            Assert.NotNull(Host.Shell.Find("Promote(Clone)", false));
            play.Do("frames 52", "click CloseWorker");
            Assert.Null(Host.Shell.Find("Promote(Clone)", false));
            play.Do("point FactoryButton", "frames 1");
            Assert.True(Object("FactoryButton/Info").activeSelf);
            play.Do("point News1", "frames 1");
            Assert.False(Object("FactoryButton/Info").activeSelf);
            // While the pointer rests on News1, News2 stays put for 10 frames. Once the pointer is
            // moved to the origin, News2 moves left by more than 1 unit within 10 frames.
            Vector2 at = OffsetMax("News2");
            play.Do("frames 10");
            Assert.Equal(at, OffsetMax("News2"));
            play.Do("point 0 0 0", "frames 10");
            Assert.True(OffsetMax("News2").x < at.x - 1);
            // At least one of the quote and billboard texts is filled.
            Assert.NotEqual("", Text("Quote") + Text("Billboard0/SignText"));
            play.Do("click Messages");
            Assert.True(Object("MessageWindow").activeSelf);
            play.Do("click CloseMessages", "click MenuButton");
            Assert.False(Object("MessageWindow").activeSelf);
            Assert.True(Object("GameMenu").activeSelf && Object("BuildHeight").activeSelf);
            play.Do("click CloseMenu");
            Assert.False(Object("GameMenu").activeSelf || Object("BuildHeight").activeSelf);
        }

        [Fact]
        public void TickerStartsOverPopupFadesAndPropTintIsKept() {
            using Play play = new Play("game", ("CompanyName", "Acme"));
            // 49 frames after the purchase, the popup shows the cost, has faded to half alpha and
            // has risen above y 0.5. After 51 more frames it is destroyed.
            play.Do("frames 1", "click OfficeButton", "point Plate0", "press left", "frames 49");
            GameObject popup = Object("buyItemText(Clone)");
            Assert.Equal("- $4,500", popup.GetComponent<TextMesh>().text);
            Assert.Equal(0.5f, popup.GetComponent<Renderer>().sharedMaterial.color.a, 2);
            Assert.True(popup.transform.position.y > 0.5f);
            play.Do("frames 51");
            Assert.Null(Host.Shell.Find("buyItemText(Clone)", false));
            // The third ticker starts two thirds of the way along: 2318 frames from the left edge.
            play.Do("frames 2200");
            // The frames counted so far total 1 + 49 + 51 + 2200 = 2301, just short of 2318, so
            // News3 is still far to the left. The next 20 frames pass 2318, and News3 is back
            // beyond x 640.
            Assert.True(OffsetMax("News3").x < -390);
            play.Do("frames 20");
            Assert.True(OffsetMax("News3").x > 640);
            // The prop's red channel matches the saved RandomColorProp0R, and the whole colour is
            // the same after a restart.
            Color tint = Get<MeshRenderer>("Prop0").sharedMaterial.color;
            Assert.Equal(PlayerPrefs.GetFloat("RandomColorProp0R"), tint.r);
            play.Restart("game");
            play.Do("frames 1");
            Assert.Equal(tint, Get<MeshRenderer>("Prop0").sharedMaterial.color);
        }
    }
}
