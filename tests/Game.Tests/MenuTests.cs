/*
 * Drives the splash, menu, new-game, settings and game-over scenes. Each test starts Play at one
 * scene, sometimes with saved prefs, issues commands, and checks the current scene name, the saved
 * prefs and the UI texts.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests {
    public class MenuTests {
        [Fact]
        public void SplashLoadsTheMenuAfter81Frames() {
            using Play play = new Play("splash");
            // At 80 frames the splash is still showing. The switch to the menu happens on frame
            // 81.
            play.Do("frames 80");
            Assert.Equal("splash", play.Do("scene"));
            play.Do("frames 1");
            Assert.Equal("menu", play.Do("scene"));
        }

        [Fact]
        public void NewCompanyIsNamedWithItsModesAndOpensTheGame() {
            using Play play = new Play("menu");
            // With no saved company, NewGame leads to the newgame scene.
            play.Do("click NewGame", "frames 1");
            Assert.Equal("newgame", play.Do("scene"));
            play.Do("frames 1");
            // Create stays hidden until a name has been typed and a frame has run.
            Assert.False(Object("Create").activeSelf);
            play.Do("type CompanyName Stupid company", "frames 1", "click EpicMode", "click BrutalOn", "click Create", "frames 1");
            Assert.Equal("game", play.Do("scene"));
            // The typed name is saved as its joke replacement, as the JokeNamesAreReplaced cases
            // list.
            Assert.Equal("The company with the worst name ever", PlayerPrefs.GetString("CompanyName"));
            // Epic mode is saved as 2 and brutal on as 1.
            Assert.Equal(2, PlayerPrefs.GetInt("CompanyMode"));
            Assert.Equal(1, PlayerPrefs.GetInt("BrutalMode"));
        }

        [Fact]
        public void ModeAndBrutalChoicesCanBeTakenBack() {
            using Play play = new Play("newgame");
            // The later click wins in each pair, so Normal leaves mode 1 and BrutalOff leaves 0.
            play.Do("click EpicMode", "click NormalMode", "click BrutalOn", "click BrutalOff");
            Assert.Equal(1, PlayerPrefs.GetInt("CompanyMode"));
            Assert.Equal(0, PlayerPrefs.GetInt("BrutalMode"));
        }

        [Theory]
        [InlineData(" ", "The space company")]
        [InlineData("Incorp Inc", "THE SECRET CODE IS 12345")]
        [InlineData("My company", "It's a trap!")]
        [InlineData("Acme", "Acme")]
        public void JokeNamesAreReplaced(string typed, string saved) {
            using Play play = new Play("newgame");
            // Create is clicked with no frame after typing, so the name is read at once.
            play.Do("type CompanyName " + typed, "click Create");
            // The case list shows that a blank name gets a default, the listed names get their
            // replacement, and any other name is saved as typed.
            Assert.Equal(saved, PlayerPrefs.GetString("CompanyName"));
        }

        [Fact]
        public void ASavedCompanyContinuesIntoTheGame() {
            using Play play = new Play("menu", ("CompanyName", "Acme"), ("CompanyMoney", 1234));
            play.Do("frames 1");
            // A saved company turns the NewGame button into CONTINUE GAME.
            Assert.Equal("CONTINUE GAME", Text("NewGame/Text"));
            play.Do("click NewGame", "frames 2");
            Assert.Equal("game", play.Do("scene"));
            Assert.Equal("Acme", Text("Canvas/CompanyName"));
            // The saved money shows in en-US currency with no decimals, so 1234 reads $1,234.
            Assert.Equal("$1,234", Text("Canvas/Money"));
        }

        [Fact]
        public void SettingsChangeQualityResolutionFullscreenAndMusic() {
            using Play play = new Play("menu");
            // Fastest sets quality level 0. Resolution 1 with Apply gives 1024x768 in fullscreen.
            play.Do("frames 1", "click SettingsButton", "click Fastest", "click Resolution 1", "click Apply");
            Assert.Equal(0, QualitySettings.level);
            Assert.Equal((1024, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
            // The Fullscreen button toggles, so one click turns fullscreen off.
            play.Do("click Fullscreen");
            Assert.False(Screen.fullScreen);
            play.Do("click MusicButton");
            // Music off keeps the clip playing but mutes it.
            Assert.Contains("audio: menu_music, playing, muted", play.Do("show Music"));
            Assert.Equal("MUSIC OFF", Text("MusicButton/Text"));
            play.Do("click Quit");
            // Quit only records the request in the engine, so the test keeps running.
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void MenuPropsPlayAndOpenTheEasterEggOncePerSave() {
            using Play play = new Play("menu");
            play.Do("frames 1", "point Prop2");
            // Nine presses on the prop play its sound but do not open the window yet.
            for (int i = 0; i < 9; i++) play.Do("press left");
            Assert.False(Object("EasterEggWindow").activeSelf);
            Assert.NotNull(Get<AudioSource>("Prop2").lastPlayed);
            // The tenth press opens the easter egg and saves the flag.
            play.Do("press left");
            Assert.True(Object("EasterEggWindow").activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("EasterEggWindow"));
            play.Restart("menu");
            play.Do("frames 1", "point Prop2");
            // After a restart on the same save, ten presses no longer open it.
            for (int i = 0; i < 10; i++) play.Do("press left");
            Assert.False(Object("EasterEggWindow").activeSelf);
        }

        [Fact]
        public void MenuCameraPansWithinTen() {
            using Play play = new Play("menu");
            play.Do("frames 1");
            // 200 rounds of D and W keys push the camera as far as it goes. Both axes stop at 10,
            // allowing at most 0.12 of overshoot.
            for (int i = 0; i < 200; i++) play.Do("key D", "key W");
            Vector3 p = Object("Main Camera").transform.position;
            Assert.InRange(p.x, 10f, 10.12f);
            Assert.InRange(p.z, 10f, 10.12f);
        }

        [Fact]
        public void GameOverErasesTheSaveAndShowsThePoints() {
            using Play play = new Play("gameover", ("CompanyName", "Acme"), ("CurrentHighScore", 1500));
            // The points come from CurrentHighScore, and entering the scene has already erased the
            // saved company.
            play.Do("frames 1");
            Assert.Equal("POINTS: 1500", Text("Points"));
            Assert.False(PlayerPrefs.HasKey("CompanyName"));
            // Writes a name again to check that going to the menu erases it once more.
            PlayerPrefs.SetString("CompanyName", "Again");
            play.Do("click Menu", "frames 1");
            Assert.Equal("menu", play.Do("scene"));
            Assert.False(PlayerPrefs.HasKey("CompanyName"));
        }
    }
}
