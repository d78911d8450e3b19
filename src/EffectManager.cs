/*
 * Keeps one persistent EffectManager that maps each EffectID to an asset name, built from the
 * EffectData on the prefabs in effectList. GetEffect loads the named asset from the "effect"
 * bundle through AssetBundleManager on every call, and EffectMaker instantiates what it returns.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// エフェクト管理クラス
/// </summary>
public class EffectManager : MonoBehaviour {

    /// <summary>
    /// エフェクトのID
    /// </summary>
    public enum EffectID
    {
        TOUCH,
        ERASE,
        BUMB,
        VIRTICAL,
        HORIZONTAL,
        SKILLSTART,
        ERASESKILL,
        BUMBSHERE,
        SKILLGAUGEMAX,
        MISSIONCLEAR,
        NEKOTOBUMB,
        SKILLLIMIT,
        STARKIRAKIRA,
        SUCCESS,
        FAILED,
        LVUP,
        LVUPKIRAKIRA,
        NYANCONEWIPE,
        SKILLUP,
        NEW,
        LEADEREFFECT,
        LEADERSKILL1,
        LEADERSKILL2,
        LEADERSKILL3,
        LEADERSKILL4,
        LEADERSKILL5,
        LEADERSKILL6,
        LEADERSKILL7,
        LEADERSKILL8,
        LEADERSKILL9,
        LEADERSKILL10,
        LEADERSKILL11,
        LEADERSKILL12,
        LEADERSKILL13,
        LEADERSKILL14,
        LEADERSKILL15,
        LEADERSKILL16,
        LEADERSKILL17,
        LEADERSKILL18,
        CONNECTNUM,
        SKILLCHAGNE,
        EFFECTMAX,
    }

    private static EffectManager _instance = null;
    
    public static EffectManager instance
    {
        get { return _instance; }
    }

    private Dictionary<EffectID, string> data;

    [SerializeField]
    private GameObject[] effectList;

    void Awake()
    {
        if(_instance==null)
        {
            _instance = this;
            // The first manager survives scene loads, and any later copy destroys itself in the
            // else branch.
            DontDestroyOnLoad(gameObject);
            data = new Dictionary<EffectID, string>();
            Init();
        }else
        {
            Destroy(gameObject);
        }
    }

    void Init()
    {
        for(int i = 0;i < effectList.Length;i ++)
        {
            EffectData script = effectList[i].GetComponent<EffectData>();
            // Every entry needs an EffectData component. Dictionary.Add throws if two entries
            // share an id.
            data.Add(script.id, script.effectName);
        }
    }

    /// <summary>
    /// エフェクトを取得
    /// </summary>
    public GameObject GetEffect(EffectID id)
    {
        // An id that no entry registered throws KeyNotFoundException from the dictionary lookup.
        return (GameObject)AssetBundleManager.instance.LoadAsset("effect", data[id]);
    }
}
