/*
 * Pairs an effect ID with the asset name that EffectManager loads for it, both set in the
 * inspector. ClearStampEnd passes an end signal on to the scene's MissionResultBoard.
 */
using UnityEngine;

public class EffectData : MonoBehaviour {

    [SerializeField]
    private EffectManager.EffectID _id;

    [SerializeField]
    private string _effectName;

    public EffectManager.EffectID id { get { return _id; } }
    public string effectName { get { return _effectName; } }

    public void ClearStampEnd()
    {
        FindObjectOfType<MissionResultBoard>().EndMissionClearStamp();
    }
}
