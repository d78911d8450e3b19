/*
 * Fetches the player's leader NekoData in Awake. When ReleaseStop is called, it sets up
 * LeaderSkillManager with that data and then calls OnAnimationFinishDestroy on its own
 * AnimationEvent.
 */
using UnityEngine;

/// <summary>
/// リーダースキル発動時のエフェクトを実行
/// </summary>
public class SkillStartEffect : MonoBehaviour {

    /// <summary>
    /// リーダーデータ
    /// </summary>
    private NekoData leader;

    /// <summary>
    /// リーダーエフェクト
    /// </summary>
    private GameObject leaderEffect;

    void Awake()
    {
        // The leader is read once here, so a leader change after Awake is not seen by ReleaseStop.
        leader = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.leader);
    }
    public void ReleaseStop()
    {
        LeaderSkillManager.instance.SetUp(leader);
        GetComponent<AnimationEvent>().OnAnimationFinishDestroy();
    }
}
