using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests {
    public class FactoryTests {
        static (string, object)[] Company(params (string, object)[] more) =>
            new (string, object)[] { ("CompanyName", "Acme"), ("CompanyMoney", 100000) }.Concat(more).ToArray();

        static (string, object)[] TrainAt(float z) =>
            new (string, object)[] { ("TrafficPositionTrainX", 25f), ("TrafficPositionTrainY", 0.1f), ("TrafficPositionTrainZ", z) };

        static GameObject[] Boxes() => Engine.SceneObjects.Where(g => g.name == "Box(Clone)").ToArray();

        [Fact]
        public void TrafficLoopsAndKeepsItsPlaceWhileTheLightsFollowTheSun() {
            using Play play = new Play("game", Company(("DayTime", 236f)));
            play.Do("frames 1");
            Assert.True(Get<Light>("StreetLight0").enabled);
            Assert.True(Get<MeshRenderer>("Car0/Beams").enabled);
            Light[] sirens = { Get<Light>("PoliceCar0/Siren1"), Get<Light>("PoliceCar0/Siren2") };
            play.Do("frames 10");
            Assert.True(sirens[0].intensity > sirens[1].intensity);
            play.Do("frames 25");
            Assert.True(sirens[1].intensity > sirens[0].intensity);
            Assert.False(Get<Light>("StreetLight0").enabled);
            Assert.False(Get<MeshRenderer>("Car0/Beams").enabled);
            // Car0 drives north from z 5 and reaches the road's end teleporter after 390 frames.
            play.Do("frames 400");
            Assert.True(PlayerPrefs.HasKey("TrafficPositionCar0Rotation"));
            Vector3 at = Object("Car0").transform.position;
            Assert.True(at.z < 40);
            play.Restart("game");
            play.Do("frames 1");
            Assert.True((at - Object("Car0").transform.position).magnitude < 0.11f);
        }

        [Fact]
        public void ATrainDeliveryScores150ABoxAndTheBoxIsGoneForGood() {
            using Play play = new Play("game", Company(TrainAt(30).Concat(new (string, object)[] {
                ("SpawnedBox", 0), ("SpawnedBox0", 0), ("SpawnedBoxPositionX0", 25f), ("SpawnedBoxPositionY0", 0.6f), ("SpawnedBoxPositionZ0", 30f) }).ToArray()));
            play.Do("frames 20");
            Assert.Equal("Train", Boxes()[0].transform.parent.name);
            play.Do("frames 80");
            Assert.Equal(150, PlayerPrefs.GetInt("CompanyScore"));
            Assert.Empty(Boxes());
            Assert.Equal(-20, Object("Train").transform.position.z, 0);
            play.Restart("game");
            play.Do("frames 1");
            Assert.Empty(Boxes());
        }

        [Fact]
        public void RestoredBoxesKeepTheirOwnSlots() {
            using Play play = new Play("game", Company(("SpawnedBox", 1),
                ("SpawnedBox0", 0), ("SpawnedBoxPositionX0", 30f), ("SpawnedBoxPositionY0", 0.25f), ("SpawnedBoxPositionZ0", -5f),
                ("SpawnedBox1", 1), ("SpawnedBoxPositionX1", 31f), ("SpawnedBoxPositionY1", 0.25f), ("SpawnedBoxPositionZ1", -5f)));
            play.Do("frames 60");
            for (int i = 0; i < 2; i++) {
                play.Restart("game");
                play.Do("frames 60");
            }
            Assert.Equal(new[] { 30f, 31f }, Boxes().Select(b => b.transform.position.x).OrderBy(x => x));
        }
    }
}
