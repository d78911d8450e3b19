// Stand-in for the "Result" scene file: the score, item bonus, best combo and fish as they count
// up, the leader's exp gauge and level-up, the high-score board with its animation, the mission
// result board and the back button.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The mission result: the ordered page with its stamp, the info board with the result and the rewards.</summary>
        static MissionResultBoard MissionResult(GameObject parent)
        {
            var go = Obj("MissionResultBoard", parent);
            go.transform.localPosition = new Vector3(0, BoardStartY, 0);
            var pageParent = Obj("MissionPageParent", go);
            var infoObj = Obj("MissionResultInfoBoard", parent);
            var success = Image(infoObj, "Success", "mission_success").gameObject;
            success.AddComponent<MissionResultStamp>();
            Anim(success, "Success", 0.5f, 0.5f, "End");
            success.SetActive(false);
            var failed = Image(infoObj, "Failed", "mission_failed").gameObject;
            failed.AddComponent<MissionResultStamp>();
            Anim(failed, "Failed", 0.5f, 0.5f, "End");
            failed.SetActive(false);
            var texts = new[] { Text(infoObj, "MissionText0"), Text(infoObj, "MissionText1"), Text(infoObj, "MissionText2") };
            var present = Text(infoObj, "MissionPresentText");
            var rewards = Obj("RewardBoard", infoObj);
            var group = Obj("GroupClear", rewards);
            var groupText = Text(group, "GroupPresentText");
            var page = Obj("PageClear", rewards);
            var pageText = Text(page, "PagePresentText");
            group.SetActive(false);
            page.SetActive(false);
            rewards.SetActive(false);
            var next = Button(infoObj, "MissionNextButton", null, null);
            var buttonImage = Image(next.gameObject, "Image", "btn_next");
            next.gameObject.SetActive(false);
            var info = Add<MissionResultInfoBoard>(infoObj, "nextImage", Sprite("btn_next"), "backImage", Sprite("btn_back"),
                "resultImage", success, "resultMissImage", failed, "nextButton", next.gameObject, "buttonImage", buttonImage,
                "missionText", texts, "missionPresentText", present, "board", rewards, "missionGroup", group, "missionGroupText", groupText,
                "missionPage", page, "missionPageText", pageText);
            Wire(next, info, "PushNext");
            infoObj.SetActive(false);
            var stamp = Prefab("ClearStamp", st =>
            {
                st.AddComponent<Image>().sprite = Sprite("clear_stamp");
                st.AddComponent<EffectData>();
                Anim(st, "ClearStamp", 0.5f, 0.5f, "ClearStampEnd");
            });
            var board = Add<MissionResultBoard>(go, "y", 0f, "modeImage", Sprites("mission_mode", 3), "missionResultInfoBoard", info,
                "infoBoard", infoObj, "missionPageParent", pageParent, "clearStamp", stamp);
            Set(info, "missionResultBoard", board);
            return board;
        }

        static void Result()
        {
            MainCamera();
            Obj("EffectMaker").AddComponent<EffectMaker>();
            var canvas = Canvas();
            var scoreObj = Obj("ResultScore", canvas);
            var score = Digits(scoreObj, "Score", 8);
            var item = Text(canvas, "ItemBonus");
            var combo = Text(canvas, "ComboMax");
            var fish = Digits(Obj("ResultFish", canvas), "Fish", 4);
            var nekoBoard = Obj("NekoResultBoard", canvas);
            var nekoImage = Image(nekoBoard, "NekoImage");
            var nekoLv = Text(nekoBoard, "NekoLv");
            var exp = Image(nekoBoard, "ExpGauge", "gauge").gameObject.AddComponent<ExpGauge>();
            var levelUp = Image(nekoBoard, "LevelUp", "lvup").gameObject;
            Anim(levelUp, "16_LvUP", 0.5f);
            levelUp.SetActive(false);
            var back = Button(canvas, "BackButton", null, null);
            back.gameObject.SetActive(false);
            var sns = Image(canvas, "SNSBonus", "sns_bonus").gameObject;
            sns.SetActive(false);
            var highScoreBoard = Obj("HighScoreBoard", canvas);
            Text(highScoreBoard, "HighScoreText", "ハイスコア更新！");
            var highScore = Digits(highScoreBoard, "HighScore", 8);
            var okButton = Button(highScoreBoard, "HighScoreOKButton", null, null).gameObject;
            okButton.SetActive(false);
            var anim = Image(highScoreBoard, "VestScoreAnim", "vestscore").gameObject;
            anim.AddComponent<VestScoreAnim>();
            Anim(anim, "VestScore", 1.0f, 1.0f, "EndAnim");
            Add<VestScoreBoard>(highScoreBoard, "button", okButton);
            highScoreBoard.SetActive(false);
            var star = Image(canvas, "StarKirakira", "kirakira").gameObject;
            star.SetActive(false);
            var missionBoard = Obj("MissionBoard", canvas);
            var missionResult = MissionResult(missionBoard);
            missionBoard.SetActive(false);
            var result = Add<ResultManager>(Obj("ResultManager"), "resultScoreNumber", score, "item", item, "comboMax", combo,
                "fish", fish, "nekoImage", nekoImage, "backButton", back.gameObject, "expGuage", exp, "nekoLv", nekoLv,
                "nekoResultBoard", nekoBoard.transform, "missionBoard", missionBoard, "missionResultBoard", missionResult,
                "SNSBonusImage", sns, "highScoreBoard", highScoreBoard, "highScoreNumber", highScore, "starKirakira", star,
                "levelUp", levelUp);
            Set(missionResult, "resultManager", result);
            Wire(back, result, "NextStep");
            Wire(okButton.GetComponent<Button>(), result, "OffHighScoreBoard");
        }
    }
}
