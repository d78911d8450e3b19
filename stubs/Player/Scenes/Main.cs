// Stand-in for the "Main" scene file: the leader cat and its name, the counters (nekokan, hearts,
// the support ID) and the daily-mission card.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        static void MainScene()
        {
            MainCamera();
            var canvas = Canvas();
            var leaderImage = Image(canvas, "LeaderImage");
            var nekoName = Text(canvas, "LeaderName");
            Add<MainManager>(Obj("MainManager"), "leaderImage", leaderImage.gameObject, "nekoName", nekoName);
            var nekocan = Obj("NekoCanGuage", canvas);
            Text(nekocan, "NekoCanNum");
            nekocan.AddComponent<NekoCanGuage>();
            var stamina = Obj("StaminaGauge", canvas);
            for (int i = 0; i < StaminaManager.MAX_STAMINA_COUNT; i++) Image(stamina, "Heart" + (i + 1), "heart");
            Text(stamina, "StaminaTime");
            stamina.AddComponent<StaminaGauge>();
            Text(canvas, "UserIDText").gameObject.AddComponent<UserIDText>();
            var card = Obj("DailyMissionNormaBoard", canvas);
            Add<DailyMissionNormaBoard>(card, "countImage", Image(card, "Count"), "countImageList", Sprites("daily", 3),
                "normaText", Text(card, "Norma"), "normaBoundary", Text(card, "NormaBoundary"), "bar", Image(card, "Bar", "bar"));
        }
    }
}
