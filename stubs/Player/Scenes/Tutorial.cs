// Stand-in for the tutorial scene files: the opening's explanation boards ("Tutorial1_1"), the three
// puzzle steps on fixed boards ("Tutorial2_1" to "Tutorial2_3") and the first gacha reveal
// ("Tutorial3_1"), in the order that TutorialManager goes through them.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        static readonly string[] TutorialScenes = { "Tutorial1_1", "Tutorial2_1", "Tutorial2_2", "Tutorial2_3", "Tutorial3_1" };

        static void RegisterTutorial()
        {
            Engine.RegisterScene("Tutorial1_1", Tutorial1_1);
            Engine.RegisterScene("Tutorial2_1", () => PuzzleStep<PuzzleTutorialStep1>(Step1Board, null, "replacementCount", 3));
            Engine.RegisterScene("Tutorial2_2", () => PuzzleStep<PuzzleTutorialStep2>(Step2Board, "もう一度入れ替えて6匹つなげよう", "changeIndex", new[] { 0, 1, 8, 14 }));
            Engine.RegisterScene("Tutorial2_3", () => PuzzleStep<PuzzleTutorialStep3>(Step3Board, null, "changeIndex", new[] { 0, 1, 2, 3 }));
            Engine.RegisterScene("Tutorial3_1", () => GatyaOpen(true));
        }

        // The boards, six a row from the bottom: a cat's number among the round's cats, or 10 and up for a bomb.
        static readonly int[] Step1Board = { 0, 1, 2, 3, 4, 5, 1, 2, 3, 4, 5, 0, 2, 3, 4, 5, 0, 1, 3, 4, 5, 0, 1, 2 };
        static readonly int[] Step2Board = { 1, 0, 2, 3, 4, 5, 0, 0, 3, 0, 0, 0, 2, 3, 0, 4, 5, 1, 4, 5, 1, 2, 3, 4 };
        static readonly int[] Step3Board = { 1, 0, 10, 3, 4, 5, 2, 3, 4, 5, 0, 1, 3, 4, 5, 0, 1, 2, 4, 5, 0, 1, 2, 3 };

        static void Tutorial1_1()
        {
            MainCamera();
            var canvas = Canvas();
            string[] pages = { "ようこそ！ねこをつなげて消すパズルです", "同じねこを5匹つなげると消えるよ", "さっそくやってみよう" };
            var boards = new GameObject[pages.Length];
            for (int i = 0; i < pages.Length; i++)
            {
                boards[i] = Obj("OpeningBoard" + (i + 1), canvas, i == 0);
                Text(boards[i], "OpeningText", pages[i]);
            }
            for (int i = 0; i < pages.Length; i++)
            {
                if (i > 0) Turn(boards[i], "BackButton", boards[i - 1]);
                if (i + 1 < pages.Length) Turn(boards[i], "NextButton", boards[i + 1]);
            }
            var start = Obj("StartButton", boards[pages.Length - 1]).AddComponent<Button>();
            Wire(start, Add<TutorialStepUp>(start.gameObject, "state", GameManager.TUTORIAL_STATE.OPENING), "ChangeScene");
        }

        /// <summary>A button that shows one board and hides its own.</summary>
        static void Turn(GameObject board, string name, GameObject to)
        {
            var b = Obj(name, board).AddComponent<Button>();
            var step = Add<TutorialStepUp>(b.gameObject, "nextObj", to, "backObj", board);
            Wire(b, step, "OnNextObj");
            Wire(b, step, "OffBackObj");
        }

        static void PuzzleStep<T>(int[] board, string secondBoard, params object[] fields) where T : PuzzleTutorialManager
        {
            MainCamera();
            Box();
            Obj("PuzzleDataManager").AddComponent<PuzzleDataManager>();
            Obj("EffectMaker").AddComponent<EffectMaker>();
            var canvas = Canvas();
            var norma = Text(canvas, "Norma");
            var boundary = Text(canvas, "NormaBoundary");
            var leaderButton = LeaderButton(canvas);
            GameObject curtain, skillLimit, effectTime;
            SkillPieces(canvas, out curtain, out skillLimit, out effectTime);
            Add<LeaderSkillManager>(Obj("LeaderSkillManager"), "effectTime", effectTime);
            var tapBall = Obj("TapBall");
            tapBall.AddComponent<SpriteRenderer>();
            tapBall.SetActive(false);
            var fishMakerParent = Obj("FishMakerParent", canvas);
            var balls = Obj("TutorialBallManager");
            balls.transform.position = new Vector3(0, 6, 0);
            var drop = Obj("DropBallManager").AddComponent<DropBallManager>();
            var ballManager = Add<TutorialBallManager>(balls, "dropBallManager", drop, "clearNum", 5, "ballPrefab", BallPrefab(),
                "bumbSprites", Sprites("bumb", 5), "dropBallNum", 30, "tapBall", tapBall, "delay", 1f, "fishMakerParent", fishMakerParent,
                "fishMaker", Prefab("FishMaker", go => go.AddComponent<FishMaker>()), "normalMtrl", new Material { name = "normal" },
                "supportMtrl", new Material { name = "support" }, "maxDistance", 1.2f, "layout", board);
            Set(drop, "ballManager", ballManager, "dropNekoNum", 6);
            var puzzle = Add<TutorialPuzzleManager>(Obj("TutorialPuzzleManager"), "leaderNekoButton", leaderButton.gameObject,
                "leaderSkillCurtain", curtain, "skillLimit", skillLimit);

            var stepObj = Obj("PuzzleTutorialStep");
            var clear = Obj("ClearBoard", canvas, false);
            Text(clear, "ClearText", "クリア！");
            var second = Obj("Step2Board", canvas, false);
            var step = stepObj.AddComponent<T>();
            Set(step, fields);
            Set(step, "norma", norma, "normaBoundary", boundary);
            if (!(step is PuzzleTutorialStep3)) Set(step, "clearBoard", clear);
            if (!(step is PuzzleTutorialStep1)) Set(step, "step2Board", second);
            Button(clear, "NextButton", step, "ChangeTutorialScene");
            if (secondBoard != null)
            {
                Text(second, "Step2Text", secondBoard);
                Button(second, "OKButton", second, "SetActive", false);
            }
            else
            {
                Text(second, "Step2Text", "チュートリアルクリア！");
                Button(second, "NextButton", step, "ChangeTutorialScene");
            }
            var startBoard = Obj("StartBoard", canvas);
            Text(startBoard, "StartText", "ねこを入れ替えてみよう");
            var startButton = Button(startBoard, "StartButton", puzzle, "ReleaseStop");
            Wire(startButton, startBoard, "SetActive", false);
        }
    }
}
