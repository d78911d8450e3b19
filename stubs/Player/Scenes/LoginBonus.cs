// Stand-in for the "Login Bonus" scene file: the stamp card of seven days with each day's present,
// the stamp button prefab and the start button.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class Scenes
    {
        static void LoginBonus()
        {
            MainCamera();
            var canvas = Canvas();
            var bonus = Obj("LoginBonus");
            object[][] presents =
            {
                new object[] { PresentData.Kind.FISH, 100 }, new object[] { PresentData.Kind.HEART, 1 },
                new object[] { PresentData.Kind.FISH, 200 }, new object[] { PresentData.Kind.GATYA, 1 },
                new object[] { PresentData.Kind.FISH, 300 }, new object[] { PresentData.Kind.HEART, 3 },
                new object[] { PresentData.Kind.NEKOCAN, 5 },
            };
            var card = Obj("StampCard", canvas);
            var bases = new GameObject[presents.Length];
            for (int i = 0; i < presents.Length; i++)
            {
                Add<PresentData>(Obj("Day" + (i + 1), bonus), "kind", presents[i][0], "presentNum", presents[i][1],
                    "reason", PresentData.Reason.REASON_LOGIN_BONUS);
                bases[i] = Obj("StampBase" + (i + 1), card);
                Text(bases[i], "Day", (i + 1) + "日目");
                Image(bases[i], "StampImage", "stamp");
            }
            var stampEffect = Prefab("StampEffect", go => Image(go, "Stamp", "stamp"));
            var stampButton = Prefab("StampButton", go => Add<StampButton>(go, "stampEffectObj", stampEffect));
            var textGet = Text(canvas, "GetText");
            Add<LoginStampChecker>(Obj("LoginStampChecker"), "StampButtonObj", stampButton, "textGet", textGet, "StampBaseObj", bases);
            var startButton = Button(canvas, "StartButton", Obj("LoginBonusStartButton").AddComponent<LoginBonusStartButton>(), "PushStart");
            startButton.interactable = false;
            Add<LoginBonus>(bonus, "StartButton", startButton.gameObject, "maxCountLogin", presents.Length);
        }
    }
}
