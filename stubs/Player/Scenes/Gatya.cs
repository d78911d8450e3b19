// Stand-in for the "Gatya" and "GatyaOpen" scene files: the gacha manager with its gachas and their
// "normal" and "up" pools, the banners, the confirm and shortage boards and the nekokan shop that the
// shortage board opens; then the reveal: the cat toy to flick, the skip button, the cat's board and
// the result board, whose animation clips carry the reveal on.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        static void GatyaData(GameObject parent, string name, string saveKey, float up, int[] normal, int[] upPool)
        {
            var go = Obj(name, parent);
            var n = Obj("normal", go);
            foreach (var id in normal) Add<GatyaNekoData>(Obj("Neko" + (id + 1), n), "_nekoID", (NekoData.NekoID)id);
            var u = Obj("up", go);
            foreach (var id in upPool) Add<GatyaNekoData>(Obj("Neko" + (id + 1), u), "_nekoID", (NekoData.NekoID)id);
            Add<GatyaData>(go, "NoEvent", true, "_saveKey", saveKey, "gatyaName", name, "boxNum", 3, "up", up, "bannerImage", Sprite("banner_" + saveKey));
        }

        static void Gatya()
        {
            MainCamera();
            var manager = Obj("GatyaManager");
            var normal = new int[18];
            for (int i = 0; i < normal.Length; i++) normal[i] = i;
            // The up pool's cat is drawn one time in ten, and only from there.
            GatyaData(manager, "NekoGatya", "gatya0", 10f, normal, new[] { 18 });
            var canvas = Canvas();
            var shop = Prefab("GatyaNekokanShop", go => NekokanShopBoard(go, null, "DestroyGatyaNekocanshopBoard"));
            var lack = Prefab("GatyaNekocanLackBoard", b =>
            {
                Text(b, "Text", "ねこ缶が足りません。ショップへ行きますか？");
                var l = Add<GatyaNekocanLackBoard>(b, "shopBoard", shop);
                Button(b, "YesButton", l, "PushYes");
                Button(b, "NoButton", l, "PushNo");
            });
            Add<GatyaManager>(manager, "gatyaPrice", new[] { 30 }, "nekocanEmptyPanelPrefab", lack);

            var confirm = Prefab("GatyaBoard", b =>
            {
                var ticket = Text(b, "TicketText", "ガチャチケットで").gameObject;
                var nekocan = Obj("Nekocan", b);
                var board = Add<GatyaBoard>(b, "price", Text(nekocan, "Price"), "ticketObj", ticket, "nekocanObj", nekocan);
                Text(b, "Question", "ガチャを引きますか？");
                Button(b, "YesButton", board, "PushYes");
                Button(b, "NoButton", board, "PushNo");
            });
            var banner = Prefab("GatyaBanner", b =>
            {
                b.AddComponent<Image>();
                var ticket = Obj("Ticket", b);
                var nekocan = Obj("Nekocan", b);
                var button = Obj("GatyaButton", b).AddComponent<Button>();
                Wire(button, button.gameObject.AddComponent<GatyaButton>(), "PushButton");
                Add<GatyaBanner>(b, "button", button.GetComponent<GatyaButton>(), "ticket", ticket, "ticketText", Text(ticket, "TicketNum"),
                    "nekocan", nekocan, "priceText", Text(nekocan, "Price"));
            });
            GatyaListIconMaker dots;
            GameObject content;
            var maker = PagedList<GatyaButtonMaker, GatyaListIconMaker>(canvas, 600f, 1, 1, out dots, out content);
            Set(maker, "gatyaBoard", confirm, "gatyaBoardTicket", confirm, "rowCount", 1, "drawOneBlock", 1, "baseObj", banner);
            Set(dots, "buttonMaker", maker);
            var nekocanCount = Obj("NekoCanGuage", canvas);
            Text(nekocanCount, "NekoCanNum");
            nekocanCount.AddComponent<NekoCanGuage>();
            Button(canvas, "BackButton", Obj("BackToMain").AddComponent<LoginBonusStartButton>(), "PushStart");
            // Boards open above the rest.
            Obj("GatyaBoardMaker", canvas).AddComponent<GatyaBoardMaker>();
            Obj("BoardMaker", canvas).AddComponent<BoardMaker>();
        }

        static void GatyaOpen() { GatyaOpen(false); }

        /// <summary>The reveal; in the tutorial the skip grants the first cat and the end button ends the tutorial.</summary>
        static void GatyaOpen(bool tutorial)
        {
            MainCamera();
            Obj("EffectMaker").AddComponent<EffectMaker>();
            var canvas = Canvas();
            var manager = Obj("GatyaOpenManager").AddComponent<GatyaOpenManager>();
            var searchBoard = Obj("SearchArea", canvas);
            var searchNeko = Image(searchBoard, "SearchNeko");
            searchNeko.gameObject.AddComponent<GatyaSearchNeko>();
            Anim(searchNeko.gameObject, "SearchNeko", 1.0f, 1.0f, "AnimEnd");
            searchNeko.gameObject.SetActive(false);
            var toy = Image(searchBoard, "NekoJarashi", "jarashi_right");
            Add<SearchSwipe>(toy.gameObject, "rejectDistance", 20f, "move", 30f, "toLeftStart", 200f, "toLeftStartRotarion", 0f,
                "toLeftEnd", -200f, "toLeftEndRotarion", 30f, "toRightStart", -200f, "toRightStartRotarion", 0f, "toRightEnd", 200f,
                "toRightEndRotarion", -30f, "toLeft", Sprite("jarashi_left"), "toRight", Sprite("jarashi_right"), "searchNeko", searchNeko.gameObject);
            Button(canvas, "SkipButton", manager, tutorial ? "SkipButtonTutorial" : "SkipButton");

            var parent = Obj("SearchBoardParent", canvas);
            var board = Obj("SearchBoard", parent);
            var nekoImage = Image(board, "SelectNekoImage");
            Anim(nekoImage.gameObject, "MainNekoBallTap", 0.3f).defaultClip = "";
            var newImage = Image(board, "New", "new").gameObject;
            var skillUp = Image(board, "SkillUp", "skillup").gameObject;
            newImage.SetActive(false);
            skillUp.SetActive(false);
            var resultBoard = Obj("ResultBoard", canvas);
            resultBoard.AddComponent<GatyaResultBoardAnim>();
            Anim(resultBoard, "GatyaResultBoard", 0.5f, 0.5f, "End");
            resultBoard.SetActive(false);
            var nekoAnim = Obj("NekoAnim", board);
            nekoAnim.AddComponent<GatyaNewAnim>();
            Anim(nekoAnim, "GatyaNew", 0.5f, 0.5f, "End");
            nekoAnim.SetActive(false);
            var back = tutorial ? Button(canvas, "EndButton", null, null).gameObject : Button(canvas, "BackButton", manager, "BackMainButton").gameObject;
            if (tutorial) Wire(back.GetComponent<Button>(), back.AddComponent<TutorialStepUp>(), "TutorialEnd");
            back.SetActive(false);
            Add<SearchBoard>(board, "searchBoard", searchBoard, "selectNekoImage", nekoImage, "result", resultBoard, "newImage", newImage,
                "skillUpImage", skillUp, "selectNekoName", Text(board, "Name"), "selectNekoSkillLv", Text(board, "SkillLv"),
                "selectNekoSkillMemo", Text(board, "SkillMemo"), "backButton", back, "nekoAnim", nekoAnim);
            Anim(board, "SearchBoardOpen", 0.6f, 0.2f, "NekoAnim", 0.6f, "EnableResult");
            parent.SetActive(false);
            var kirakira = Image(canvas, "Kirakira", "kirakira").gameObject;
            kirakira.SetActive(false);
            Set(manager, "search", searchBoard, "Board", board, "searchNeko", searchNeko, "resultBoard", resultBoard,
                "BackButton", back, "kirakira", kirakira);
        }
    }
}
