// Stand-in for the "Caution" scene file (the first scene): the notice shown while VersionCheck asks
// the server for the latest version, the update dialog, and the managers that live across scenes.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        static void Caution()
        {
            MainCamera();
            Managers();
            var canvas = Canvas();
            Text(canvas, "CautionText", "このゲームは通信を行います");
            var updateInfo = Obj("UpdateInfo", canvas);
            Text(updateInfo, "UpdateText", "新しいバージョンがあります");
            var caution = Add<CautionScene>(Obj("CautionScene"), "updateInfo", updateInfo);
            var info = Add<UpdateInfo>(updateInfo, "cautionMain", caution,
                "urlToGooglePlay", "https://play.google.com/store/apps/details?id=example.nekochain", "urlToAppleStore", "");
            Button(updateInfo, "OpenStoreButton", info, "OpenStore");
            Button(updateInfo, "QuitButton", info, "ApplicationQuit");
            Add<VersionCheck>(Obj("VersionCheck"), "urlToServer", GamePlayer.ServerUrl, "textFileName", "version.txt");
        }

        /// <summary>The persistent managers, in the order that their Awake needs one another.</summary>
        static void Managers()
        {
            var save = Obj("SaveData");
            save.AddComponent<SaveData>();
            save.AddComponent<Rijndael>();
            Obj("GameManager").AddComponent<GameManager>();
            // The fade's curtain: a full-screen image on a canvas of its own, kept across scenes with FadeManager.
            var fade = Canvas("FadeManager");
            var curtain = Image(fade, "Curtain", "curtain");
            ((RectTransform)curtain.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            Add<FadeManager>(fade, "curtain", curtain);
            Obj("ManagerList").AddComponent<ManagerList>();
            Obj("AssetBundleManager").AddComponent<AssetBundleManager>();
            Obj("AdfurikunManager").AddComponent<AdfurikunManager>();
            Add<EffectManager>(Obj("EffectManager"), "effectList", effects);
            Obj("AdfurikunMovieManager").AddComponent<AdfurikunMovieManager>();
            Add<TutorialManager>(Obj("TutorialManager"), "tutorialScene", TutorialScenes);

            var nekoData = Obj("NekoDataManager");
            var cats = GameData.Cats(Obj("NekoData", nekoData));
            var release = new NekoData.NekoID[cats.Length];
            for (int i = 0; i < release.Length; i++) release[i] = (NekoData.NekoID)i;
            Add<NekoDataManager>(nekoData, "releaseNeko", release, "nekoDataObj", cats);
            var category = Obj("NekoCategory");
            GameData.Categories(category);
            category.AddComponent<NekoCategory>();

            Obj("PlayerDataManager").AddComponent<PlayerDataManager>();
            var items = Obj("ItemDataManager");
            string[] itemNames = { "スコアアップ", "おさかなアップ", "制限時間増加", "コネクト-1" };
            int[] prices = { 100, 100, 100, 200 };
            for (int i = 0; i < itemNames.Length; i++)
                Add<ItemData>(Obj("Item" + i, items), "kind", (ItemDataManager.KIND)i, "price", prices[i], "itemName", itemNames[i], "image", Sprite("item" + i));
            Add<ItemDataManager>(items, "saveKey", new[] { "ItemScoreUp", "ItemFishUp", "ItemAddTime", "ItemConnect4" },
                "fishUpTable", new[] { 1.5f, 2f, 3f });
            DailyMissions(Obj("DailyMissionManager")).AddComponent<DailyMissionManager>();
            var missions = Obj("MissionDataManager");
            GameData.Missions(missions);
            missions.AddComponent<MissionDataManager>();
            Obj("MissionOrderManager").AddComponent<MissionOrderManager>();
            Obj("PresentStock").AddComponent<PresentStock>();
            Obj("PresentManager").AddComponent<PresentManager>();
            Obj("PurchasableCurrencyManager").AddComponent<PurchasableCurrencyManager>();
            Obj("StaminaManager").AddComponent<StaminaManager>();
            OperatorGifts(Obj("PresentDataTable")).AddComponent<PresentDataTable>();
            Obj("ItemPresenter").AddComponent<ItemPresenter>();
        }

        /// <summary>The daily missions that DailyMissionManager picks from.</summary>
        static GameObject DailyMissions(GameObject parent)
        {
            object[][] list =
            {
                new object[] { MissionData.MissionKind.NEKOERASE, 100, PresentData.Kind.FISH, 100 },
                new object[] { MissionData.MissionKind.SCORE, 5000, PresentData.Kind.NEKOCAN, 1 },
                new object[] { MissionData.MissionKind.PLAYCOUNT, 3, PresentData.Kind.HEART, 1 },
                new object[] { MissionData.MissionKind.COMBO, 5, PresentData.Kind.FISH, 50 },
            };
            for (int i = 0; i < list.Length; i++)
                Add<MissionData>(Obj("Daily" + i, parent), "kind", list[i][0], "boundary", list[i][1], "presentKind", list[i][2],
                    "presentNum", list[i][3], "saveKey", "DailyMission" + i, "cumulative", true);
            return parent;
        }

        /// <summary>The operator's gifts: each goes into the present box once, if its platform, user IDs and date allow.</summary>
        static GameObject OperatorGifts(GameObject table)
        {
            object[][] gifts =
            {
                new object[] { "gift_welcome", PresentData.TARGETPLATFORM.PLATFORM_ALL, PresentData.PresentCondition.NO_LIMIT, 0, PresentData.Kind.NEKOCAN, 10, new uint[0] },
                new object[] { "gift_android", PresentData.TARGETPLATFORM.PLATFORM_ANDROID, PresentData.PresentCondition.LATEST_APPLICATION_START_UP_TIME, 2099, PresentData.Kind.FISH, 500, new uint[0] },
                new object[] { "gift_iphone", PresentData.TARGETPLATFORM.PLATFORM_IPHONE, PresentData.PresentCondition.NO_LIMIT, 0, PresentData.Kind.HEART, 3, new uint[0] },
                new object[] { "gift_expired", PresentData.TARGETPLATFORM.PLATFORM_ALL, PresentData.PresentCondition.LATEST_APPLICATION_START_UP_TIME, 2020, PresentData.Kind.FISH, 100, new uint[0] },
                new object[] { "gift_one_user", PresentData.TARGETPLATFORM.PLATFORM_ALL, PresentData.PresentCondition.NO_LIMIT, 0, PresentData.Kind.GATYA, 1, new uint[] { 1 } },
            };
            foreach (var g in gifts)
                Add<PresentData>(Obj((string)g[0], table), "presentName", g[0], "platform", g[1], "condition", g[2], "limitYear", g[3],
                    "limitMonth", 12, "limitDay", 31, "kind", g[4], "presentNum", g[5], "presentUserIDList", g[6],
                    "reason", PresentData.Reason.REASON_ELSE, "elseReasonText", "運営からのプレゼント");
            return table;
        }

        static GameObject ErrorCanvas()
        {
            return Prefab("ErrorCanvas", go =>
            {
                go.AddComponent<Canvas>();
                Text(go, "ErrorText", "通信エラーが発生しました");
            });
        }
    }
}
