// Stand-in for the game data that lives in Unity's scenes and prefabs (not written here): the 19
// cats with their names, sounds, skills and categories, the items and the sound effects, in their
// plainest working form. The persistent managers of the first scene are built from it.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static class GameData
    {
        // name, colour, skill class, skill category
        static readonly object[][] cats =
        {
            new object[] { "茶色タブ猫", NekoCategory.NekoColor.BROUN, typeof(Neko1Skill), NekoCategory.Skill.ERASECENTER },
            new object[] { "ブチ猫", NekoCategory.NekoColor.WHITE, typeof(SkillRandomErase), NekoCategory.Skill.ERASERANDOM },
            new object[] { "にゃんたま", NekoCategory.NekoColor.GREEN, typeof(SkillVirticalErase), NekoCategory.Skill.ERASEVIRTICAL },
            new object[] { "ニヤトロン", NekoCategory.NekoColor.PURPLE, typeof(SkillHorizontal), NekoCategory.Skill.ERASEHORISONTAL },
            new object[] { "シャチねこ", NekoCategory.NekoColor.BLUE, typeof(SkillTapErase), NekoCategory.Skill.ERASETAP },
            new object[] { "三毛猫", NekoCategory.NekoColor.RED, typeof(SkillAddTime), NekoCategory.Skill.TIME },
            new object[] { "金箔猫", NekoCategory.NekoColor.YELLOW, typeof(SkillCreateBumb), NekoCategory.Skill.RANGEBUMB },
            new object[] { "黒白猫", NekoCategory.NekoColor.BLACK, typeof(SkillCreateBomb1), NekoCategory.Skill.RANGEBUMB },
            new object[] { "マフマフ猫", NekoCategory.NekoColor.PINK, typeof(SkillChangeNyanko), NekoCategory.Skill.CHANGENEKO },
            new object[] { "サビ猫", NekoCategory.NekoColor.BROUN, typeof(SkillCenterErase), NekoCategory.Skill.ERASECENTER },
            new object[] { "虹猫", NekoCategory.NekoColor.PURPLE, typeof(SkillCreateBomb1), NekoCategory.Skill.RANGEBUMB },
            new object[] { "ぴんくん", NekoCategory.NekoColor.PINK, typeof(SkillRandomErase), NekoCategory.Skill.ERASERANDOM },
            new object[] { "グレーニャ", NekoCategory.NekoColor.WHITE, typeof(SkillHorizontal), NekoCategory.Skill.ERASEHORISONTAL },
            new object[] { "ブラウニャ", NekoCategory.NekoColor.BROUN, typeof(SkillVirticalErase), NekoCategory.Skill.ERASEVIRTICAL },
            new object[] { "サバ猫", NekoCategory.NekoColor.BLUE, typeof(SkillAddTime), NekoCategory.Skill.TIME },
            new object[] { "トラ猫", NekoCategory.NekoColor.YELLOW, typeof(SkillCenterErase), NekoCategory.Skill.ERASECENTER },
            new object[] { "ぶちくん", NekoCategory.NekoColor.BLACK, typeof(SkillChangeNyanko), NekoCategory.Skill.CHANGENEKO },
            new object[] { "フチ猫", NekoCategory.NekoColor.GREEN, typeof(SkillFishUp), NekoCategory.Skill.MONEY },
            new object[] { "しっぽ丸", NekoCategory.NekoColor.RED, typeof(SkillChangeNyanko), NekoCategory.Skill.CHANGENEKO },
        };
        public static int CatCount { get { return cats.Length; } }
        public static string CatName(int i) { return (string)cats[i][0]; }
        public static string Bundle(int i) { return "neko" + (i + 1); }
        public static string Voice(int i) { return "neko" + (i + 1) + "_voice"; }

        /// <summary>Sound effects that the scripts and the data above play by name.</summary>
        public static readonly string[] SoundEffects =
        {
            "01_決定", "02_キャンセル", "ID001_006", "03_にゃんこ入れ替え", "04_にゃんこ入れ替え決定", "05_カウントダウン", "07_にゃんこ移動",
            "09_ボム使用", "10_スキルMAX", "11_スキル使用01", "11_スキル使用02", "14_スキル（持続時間系）", "16_レベルアップ",
            "17_コネクト追加", "19_ゲームスタート", "21_ガチャ結果ジングル", "22_猫じゃらし振る", "23_ハイスコアジングル", "se_finish",
        };
        public static readonly string[] Music = { "bgm_main", "bgm_puzzle", "bgm_result", "bgm_gatya" };

        /// <summary>The cats under NekoDataManager, one object each, in NekoID order.</summary>
        public static GameObject[] Cats(GameObject parent)
        {
            var list = new GameObject[cats.Length];
            for (int i = 0; i < cats.Length; i++)
            {
                var go = Obj("Neko" + (i + 1), parent);
                var skill = (NekoSkill)go.AddComponent((Type)cats[i][2]);
                Set(skill, "eraseNumTable", new[] { 10, 12, 14, 16, 18, 20 }, "limitLevel", 32, "param", 1.5f);
                SetSkillTables(skill, go);
                Add<NekoData>(go, "id", (NekoData.NekoID)i, "nekoName", CatName(i), "wSoundFile", Voice(i),
                    "assetBundleName", Bundle(i), "image", "neko" + (i + 1), "imageNone", "neko" + (i + 1) + "_none",
                    "saveKey", "Neko" + (i + 1), "maxLv", 50, "point", 100 + i * 10, "pointUp", 10,
                    "color", cats[i][1], "ornaments", new NekoCategory.Ornaments[0], "appearance", new NekoCategory.Appearance[0],
                    "skillCategory", cats[i][3], "skillMemo", CatName(i) + "のスキル");
                if (skill is SkillChangeNyanko) Set(skill, "nekoData", go.GetComponent<NekoData>());
                list[i] = go;
            }
            return list;
        }

        static void SetSkillTables(NekoSkill skill, GameObject go)
        {
            var counts = new[] { 3, 4, 5, 6, 7, 8 };
            if (skill is Neko1Skill || skill is SkillCenterErase) Set(skill, "range", 1.8f);
            if (skill is SkillAddTime) Set(skill, "AddTime", new[] { 3f, 4f, 5f, 6f, 7f, 8f });
            if (skill is SkillChangeNyanko) Set(skill, "createNum", counts);
            if (skill is SkillCreateBomb1) Set(skill, "createNum", counts);
            if (skill is SkillCreateBumb) Set(skill, "createNum", new[] { 1f, 1f, 2f, 2f, 3f, 3f });
            if (skill is SkillFishUp) Set(skill, "tapTime", new[] { 3f, 4f, 5f, 6f, 7f, 8f }, "magnification", 2f);
            if (skill is SkillTapErase) Set(skill, "tapTime", new[] { 3f, 4f, 5f, 6f, 7f, 8f });
            if (skill is SkillHorizontal || skill is SkillVirticalErase) Set(skill, "line", new[] { 0f }, "param", 0.6f);
            if (skill is SkillRandomErase) Set(skill, "eraseBallNum", counts);
        }

        // kind, boundary, cumulative, present kind, number, text
        static readonly object[][][][] missions =
        {
            new[]
            {
                new[]
                {
                    new object[] { MissionData.MissionKind.NEKOERASE, 30, false, PresentData.Kind.FISH, 100, "1回のプレイでにゃんこを30匹消す" },
                    new object[] { MissionData.MissionKind.SCORE, 3000, false, PresentData.Kind.FISH, 100, "スコア3000点を取る" },
                    new object[] { MissionData.MissionKind.PLAYCOUNT, 3, true, PresentData.Kind.HEART, 1, "3回あそぶ" },
                },
                new[]
                {
                    new object[] { MissionData.MissionKind.COMBO, 3, false, PresentData.Kind.GATYA, 1, "3コンボする" },
                    new object[] { MissionData.MissionKind.CONNECTNUM, 6, false, PresentData.Kind.ITEM, 1, "一度に6匹コネクトする" },
                    new object[] { MissionData.MissionKind.FISHNUM, 3, false, PresentData.Kind.NEKOCAN, 1, "おさかなを3匹集める" },
                },
            },
            new[]
            {
                new[]
                {
                    new object[] { MissionData.MissionKind.NEKOERASECATEGORY, 20, true, PresentData.Kind.FISH, 200, "茶色のにゃんこを合計20匹消す" },
                    new object[] { MissionData.MissionKind.SKILLUSECOUNT, 1, false, PresentData.Kind.NEKOCAN, 2, "スキルを1回使う" },
                    new object[] { MissionData.MissionKind.BUMBUSECOUNT, 1, false, PresentData.Kind.NEKOCAN, 2, "ボムを1回使う" },
                },
            },
            new[]
            {
                new[]
                {
                    new object[] { MissionData.MissionKind.SCORE, 30000, false, PresentData.Kind.NEKO, 1, "スコア30000点を取る" },
                    new object[] { MissionData.MissionKind.NEKOERASE, 500, true, PresentData.Kind.NEKOCAN, 10, "にゃんこを合計500匹消す" },
                },
            },
        };

        /// <summary>MissionDataManager's pages by difficulty, their groups and missions, each mission a button that shows it.</summary>
        public static void Missions(GameObject manager)
        {
            var pages = Obj("MissionPage", manager);
            int number = 1;
            for (int p = 0; p < missions.Length; p++)
            {
                var page = Obj("Page" + p, pages);
                var groups = Obj("MissionGroup", page);
                for (int g = 0; g < missions[p].Length; g++)
                {
                    var group = Obj("Group" + g, groups);
                    for (int m = 0; m < missions[p][g].Length; m++)
                    {
                        var d = missions[p][g][m];
                        var mission = Image(group, "Mission" + number, "mission").gameObject;
                        Text(mission, "num", number.ToString());
                        Text(mission, "Text", (string)d[5]);
                        Image(mission, "clear", "clear_stamp").gameObject.SetActive(false);
                        var button = mission.AddComponent<Button>();
                        Wire(button, mission.AddComponent<MissionButton>(), "PushMissionButton");
                        Add<MissionData>(mission, "kind", d[0], "boundary", d[1], "cumulative", d[2], "presentKind", d[3], "presentNum", d[4],
                            "missionText", new[] { (string)d[5] }, "saveKey", "Mission" + p + "_" + g + "_" + m, "nekoSkill", NekoCategory.Skill.SKILLMAX,
                            "bumbKind", Bumb.Kind.ALL, "categoryKind", NekoCategory.CategoryKind.NEKOCOLOR, "nekoColor", NekoCategory.NekoColor.BROUN,
                            "presentNekoID", NekoData.NekoID.ID_NEKO19);
                        number++;
                    }
                    Add<MissionGroup>(group, "saveKey", "MissionGroup" + p + "_" + g, "presentKind", PresentData.Kind.FISH, "presentNum", 300);
                }
                Add<MissionPage>(page, "mode", (MissionPage.MODE)p, "saveKey", "MissionPage" + p, "presentKind", PresentData.Kind.NEKOCAN, "presentNum", 5);
            }
        }

        /// <summary>NekoCategory's groups: one NekoCategoryData child per enum value, listing its cats.</summary>
        public static void Categories(GameObject nekoCategory)
        {
            var color = Obj("color", nekoCategory);
            foreach (NekoCategory.NekoColor c in Enum.GetValues(typeof(NekoCategory.NekoColor)))
            {
                if (c == NekoCategory.NekoColor.COLORMAX) continue;
                var ids = new System.Collections.Generic.List<NekoData.NekoID>();
                for (int i = 0; i < cats.Length; i++) if ((NekoCategory.NekoColor)cats[i][1] == c) ids.Add((NekoData.NekoID)i);
                Add<NekoCategoryData>(Obj(c.ToString(), color), "id", ids.ToArray());
            }
            var skill = Obj("skill", nekoCategory);
            for (int s = 0; s < (int)NekoCategory.Skill.SKILLMAX; s++)
            {
                var ids = new System.Collections.Generic.List<NekoData.NekoID>();
                for (int i = 0; i < cats.Length; i++) if ((int)(NekoCategory.Skill)cats[i][3] == s) ids.Add((NekoData.NekoID)i);
                Add<NekoCategoryData>(Obj("skill" + s, skill), "id", ids.ToArray());
            }
        }
    }
}