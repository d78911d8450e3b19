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
            var missionResult = Obj("MissionResultBoard", missionBoard).AddComponent<MissionResultBoard>();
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
