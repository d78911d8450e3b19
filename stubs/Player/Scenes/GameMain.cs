// Stand-in for the "GameMain" scene file: the box that the balls drop into (a floor and two walls
// as static colliders), the ball prefab, the managers of the round and its UI: score, combo, timer,
// fish, the leader's button and gauge, pause, and the finish animation.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>Digit objects under a parent: created highest place first, returned ones place first.</summary>
        static GameObject[] Digits(GameObject parent, string name, int count)
        {
            var digits = new GameObject[count];
            for (int i = count - 1; i >= 0; i--)
            {
                digits[i] = Image(parent, name + i).gameObject;
                Add<NumberImage>(digits[i], "numberSprite", Sprites("num", 10));
            }
            return digits;
        }

        static GameObject BallPrefab()
        {
            return Prefab("Neko", go =>
            {
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<CircleCollider2D>().radius = 0.5f;
                go.AddComponent<Rigidbody2D>().gravityScale = 2f;
                go.AddComponent<Ball>();
                go.AddComponent<Bumb>();
                go.AddComponent<Pause>();
                go.AddComponent<BoundAnim>();
            });
        }

        /// <summary>The leader's button with its image, skill gauge and ready sign.</summary>
        static Button LeaderButton(GameObject canvas)
        {
            var leaderButton = Button(canvas, "LeaderNekoButton", null, null);
            leaderButton.interactable = false;
            var gauge = Image(leaderButton.gameObject, "SkillGauge", "gauge_charge");
            Add<SpecialGuage>(gauge.gameObject, "image", new[] { Sprite("gauge_charge"), Sprite("gauge_full") });
            var effect = Image(leaderButton.gameObject, "SkillReady", "skill_ready").gameObject;
            effect.SetActive(false);
            Wire(leaderButton, Add<LeaderNekoButton>(leaderButton.gameObject, "nekoImage", Image(leaderButton.gameObject, "LeaderImage").gameObject,
                "guage", gauge.gameObject, "effect", effect), "PushLeaderNekoButton");
            return leaderButton;
        }

        static void SkillPieces(GameObject canvas, out GameObject curtain, out GameObject skillLimit, out GameObject effectTime)
        {
            curtain = Image(canvas, "LeaderSkillCurtain", "curtain").gameObject;
            curtain.SetActive(false);
            skillLimit = Text(canvas, "SkillLimit", "スキル中").gameObject;
            skillLimit.SetActive(false);
            effectTime = Image(canvas, "EffectTime", "skill_time").gameObject;
            effectTime.SetActive(false);
        }

        static void Box()
        {
            Wall("Floor", 0, -5.5f, 8f, 1f);
            Wall("WallLeft", -3.2f, 0, 0.4f, 30f);
            Wall("WallRight", 3.2f, 0, 0.4f, 30f);
        }

        static void Wall(string name, float x, float y, float w, float h)
        {
            var go = Obj(name);
            go.transform.position = new Vector3(x, y, 0);
            go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        }

        static void GameMain()
        {
            MainCamera();
            Box();
            Obj("PuzzleDataManager").AddComponent<PuzzleDataManager>();
            Obj("EffectMaker").AddComponent<EffectMaker>();
            var touch = Prefab("TouchEffect", go => { go.AddComponent<EffectTouch>(); Anim(go, "Touch", 0.3f, 0.3f, "OnAnimarionFinish"); });
            Add<TouchEffectMaker>(Obj("TouchEffectMaker"), "baseObj", touch);

            var canvas = Canvas();
            var tapStart = Text(canvas, "TapStart", "タップでスタート").gameObject;
            var scoreObj = Obj("Score", canvas);
            scoreObj.AddComponent<ImageManager>();
            var scoreDigits = Digits(scoreObj, "Score", 8);
            var addScore = Digits(Obj("AddScore", scoreObj), "AddScore", 6);
            var fishObj = Obj("Fish", canvas);
            fishObj.transform.localPosition = new Vector3(250, 560, 0);
            Image(fishObj, "FishIcon", "fish");
            var fishDigits = Digits(fishObj, "Fish", 4);
            Add<ScoreManager>(scoreObj, "scoreNumber", scoreDigits, "addScoreNumber", addScore, "intervalTime", 1f, "fishNumber", fishDigits);

            var comboObj = Obj("Combo", canvas);
            comboObj.AddComponent<ImageManager>();
            var comboImage = Image(comboObj, "ComboImage", "combo").gameObject;
            Add<ComboManager>(comboObj, "intervalTime", 2f, "comboNumber", Digits(comboObj, "Combo", 3), "comboImage", comboImage);

            var timerObj = Obj("Timer", canvas);
            var minute = Digits(timerObj, "Minute", 1);
            var second = Digits(timerObj, "Second", 2);
            var countDown = Image(canvas, "CountDown").gameObject;
            Add<NumberImage>(countDown, "numberSprite", Sprites("num", 10));
            countDown.AddComponent<ImageManager>();
            countDown.SetActive(false);
            Add<TimerCount>(timerObj, "time", 60f, "timeCounter", new[] { minute[0], second[1], second[0] },
                "digitNum", new[] { 1, 10, 1 }, "digitKind", new[] { NumberImage.KIND.MINUTE, NumberImage.KIND.SECOND, NumberImage.KIND.SECOND },
                "countDown", countDown, "se", "05_カウントダウン");

            var leaderButton = LeaderButton(canvas);

            var stop = Button(canvas, "PauseButton", null, null);
            var pauseBoard = Obj("PauseBoard", canvas);
            var pause = Add<PauseButton>(pauseBoard, "stop", stop.gameObject);
            Wire(stop, pause, "PushPauseButton");
            Button(pauseBoard, "ResumeButton", pause, "PushReStartButton");
            Button(pauseBoard, "RetireButton", pause, "PushRetire");
            pauseBoard.SetActive(false);

            var finish = Image(canvas, "Finish", "finish").gameObject;
            finish.AddComponent<FinishAnim>();
            Anim(finish, "Finish", 1.5f, 1.5f, "OnAnimarionFinish");
            finish.SetActive(false);
            GameObject curtain, skillLimit, effectTime;
            SkillPieces(canvas, out curtain, out skillLimit, out effectTime);
            var fishMakerParent = Obj("FishMakerParent", canvas);
            var fishPrefab = Prefab("FishObj", go => { go.AddComponent<Fish>(); });
            Add<FishManager>(Obj("FishManager", canvas), "fishObj", fishPrefab);
            var missionBoard = Obj("MissionNormaBoard", canvas);
            Add<MissionNormaBoard>(missionBoard, "norma", Text(missionBoard, "Norma"));

            Add<LeaderSkillManager>(Obj("LeaderSkillManager"), "effectTime", effectTime);
            var ballPrefab = BallPrefab();
            var fishMaker = Prefab("FishMaker", go => Add<FishMaker>(go, "x", fishObj.transform.position.x, "y", fishObj.transform.position.y));
            var tapBall = Obj("TapBall");
            tapBall.AddComponent<SpriteRenderer>();
            tapBall.SetActive(false);
            var balls = Obj("BallManager");
            balls.transform.position = new Vector3(0, 6, 0);
            var drop = Obj("DropBallManager").AddComponent<DropBallManager>();
            // Both materials are built with no shader, which only this stub's Material allows.
            // Unity's Material has no parameterless constructor and needs a shader or another
            // material to copy.
            var ballManager = Add<BallManager>(balls, "dropBallManager", drop, "clearNum", 5, "ballPrefab", ballPrefab,
                "bumbSprites", Sprites("bumb", 5), "dropBallNum", 40, "tapBall", tapBall, "delay", 1f,
                "fishMakerParent", fishMakerParent, "fishMaker", fishMaker, "normalMtrl", new Material { name = "normal" },
                "supportMtrl", new Material { name = "support" }, "maxDistance", 1.2f);
            Set(drop, "ballManager", ballManager, "dropNekoNum", 6);
            Add<PuzzleManager>(Obj("PuzzleManager"), "leaderNekoButton", leaderButton.gameObject, "tapStart", tapStart,
                "finishObj", finish, "stopButton", stop.gameObject, "fishMakerParent", fishMakerParent,
                "leaderSkillCurtain", curtain, "skillLimit", skillLimit);
        }
    }
}
