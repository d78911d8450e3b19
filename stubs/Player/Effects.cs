// Stand-in for the "effect" asset bundle's prefabs (not written here): one prefab a
// EffectManager.EffectID, each with its EffectData and an animation clip whose events carry the
// flow on, as the clips do in Unity (the leader's cut-in, the skill effects, the end wipe...).
using System;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static class Effects
    {
        public static string Name(EffectManager.EffectID id) { return "eff_" + id.ToString().ToLowerInvariant(); }

        /// <summary>The effect prefabs, registered as the bundle's assets and listed for EffectManager.</summary>
        public static GameObject[] Register()
        {
            var all = new System.Collections.Generic.List<GameObject>();
            foreach (EffectManager.EffectID id in Enum.GetValues(typeof(EffectManager.EffectID)))
            {
                if (id == EffectManager.EffectID.EFFECTMAX) continue;
                var prefab = Prefab(Name(id), go => Fill(go, id));
                AssetBundle.Register(Name(id), prefab);
                all.Add(prefab);
            }
            return all.ToArray();
        }

        static void Fill(GameObject go, EffectManager.EffectID id)
        {
            Add<EffectData>(go, "_id", id, "_effectName", Name(id));
            string name = id.ToString();
            if (id == EffectManager.EffectID.LEADEREFFECT)
            {
                // The leader's cut-in scales itself and starts SKILLSTART, then goes.
                go.AddComponent<SpriteRenderer>();
                Add<LeaderEffect>(go, "amp", 0.2f);
            }
            else if (id == EffectManager.EffectID.SKILLSTART)
            {
                go.AddComponent<SkillStartEffect>();
                go.AddComponent<AnimationEvent>();
                Anim(go, name, 0.5f, 0.5f, "ReleaseStop");
            }
            else if (name.StartsWith("LEADERSKILL"))
            {
                go.AddComponent<LeaderSkillEnd>();
                go.AddComponent<AnimationEvent>();
                Anim(go, name, 0.8f, 0.7f, "EndSkill", 0.8f, "OnAnimationFinishDestroy");
            }
            else if (id == EffectManager.EffectID.SKILLGAUGEMAX)
            {
                go.AddComponent<SkillGaugeMaxEffect>();
                go.AddComponent<AnimationEvent>();
                Anim(go, name, 0.5f, 0.4f, "OnSkillChangeEffect", 0.5f, "OnAnimationFinishDestroy");
            }
            else if (id == EffectManager.EffectID.NYANCONEWIPE)
            {
                go.AddComponent<LogoSwipEffect>();
                Anim(go, name, 1.0f, 1.0f, "GameEnd");
            }
            else if (id == EffectManager.EffectID.MISSIONCLEAR)
            {
                Anim(go, name, 0.8f, 0.8f, "ClearStampEnd");
            }
            else if (id == EffectManager.EffectID.CONNECTNUM)
            {
                // The count's digits fade and go; the effect goes once they are gone.
                var digits = new GameObject[2];
                for (int i = digits.Length - 1; i >= 0; i--)
                {
                    digits[i] = Image(go, "ConnectDigit" + i).gameObject;
                    Add<NumberImage>(digits[i], "numberSprite", Sprites("num", 10));
                    digits[i].AddComponent<AnimationEvent>();
                    Anim(digits[i], "ConnectNum", 0.6f, 0.6f, "OnAnimationFinishDestroy");
                }
                Add<ConnectCountEffect>(go, "connectNumber", digits);
            }
            else if (id == EffectManager.EffectID.TOUCH)
            {
                go.AddComponent<EffectTouch>();
                Anim(go, name, 0.3f, 0.3f, "OnAnimarionFinish");
            }
            else
            {
                go.AddComponent<AnimationEvent>();
                Anim(go, name, 0.4f, 0.4f, "OnAnimationFinishDestroy");
            }
        }
    }
}
