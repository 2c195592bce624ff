// Prefabs of the online score board: one row of the leaderboard (HSController.GetScores).
using UnityEngine;
using static Host.Build;

namespace Host {
    public static partial class Prefabs {
        static partial void RegisterScores() {
            // Each row is a UI root whose scoreBoard component gets three child labels, Number,
            // Company and Points, so the component and the texts it fills are cloned together as
            // one row.
            Engine.RegisterPrefab("Multiplayer/scoreBoard", () => {
                GameObject row = Ui("scoreBoard", null);
                scoreBoard board = row.Add<scoreBoard>();
                board.number = Label("Number", row.transform);
                board.companyName = Label("Company", row.transform);
                board.scoreText = Label("Points", row.transform);
                return row;
            });
        }
    }
}
