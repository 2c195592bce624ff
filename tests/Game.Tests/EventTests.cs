using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests {
    public class EventTests {
        /// <summary>An epic company at its daily report, with the camera come to rest and a turret saved on
        /// platform 0 or 1, selected.</summary>
        static Play EpicNight(int platform) {
            Play play = new Play("game", ("CompanyName", "Acme"), ("CompanyMode", 2), ("DayTime", 1439.9f),
                ("PlacedTurret0", 0), ("PlacedTurretPositionX0", platform == 0 ? -2f : 2f), ("PlacedTurretPositionY0", 0f), ("PlacedTurretPositionZ0", -8f));
            // Selecting the turret is a click, which fires a shot: it flies off before the attack comes.
            play.Do("frames 250", "point turret(Clone)", "press left", "frames 60");
            return play;
        }

        /// <summary>Closes the daily report with the dice set: seed 44 sends one UFO, seed 4 one dinosaur.</summary>
        static void Attack(Play play, int seed) {
            UnityEngine.Random.InitState(seed);
            play.Do("click CloseDaily");
        }

        /// <summary>Holds fire at the target: a shot is due 0.8 s after the button goes down, and again each
        /// 0.82 s while it is held (100 frames: 3 shots, 340: 9, 40: 1).</summary>
        static void Burst(Play play, string target, int frames) =>
            play.Do("point " + target, "down left", "frames " + frames, "up left", "frames 150");

        [Fact]
        public void FourHitsBringAUfoDown() {
            using Play play = EpicNight(0);
            Attack(play, 44);
            play.Do("frames 400");
            Burst(play, "ufo(Clone)/UfoBase", 100);
            Assert.NotNull(Object("ufo(Clone)"));
            Assert.False(PlayerPrefs.HasKey("TotalUfos"));
            Burst(play, "ufo(Clone)/UfoBase", 40);
            Assert.Null(Host.Shell.Find("ufo(Clone)", false));
            Assert.Equal(1, PlayerPrefs.GetInt("TotalUfos"));
        }
    
        [Fact]
        public void TenHitsKillADinosaur() {
            using Play play = EpicNight(1);
            Attack(play, 4);
            Burst(play, "Dinosaur(Clone)/Dinosaur", 340);
            Assert.NotNull(Object("Dinosaur(Clone)"));
            Burst(play, "Dinosaur(Clone)/Dinosaur", 40);
            Assert.Null(Host.Shell.Find("Dinosaur(Clone)", false));
            Assert.NotNull(Object("DinoExplosion(Clone)"));
        }
    }
}
