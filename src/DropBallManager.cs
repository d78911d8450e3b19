/*
 * Chooses which cats can drop as balls in a puzzle. Init starts with the leader and then draws
 * random cats so that no two share a colour. It draws first from the usable cats, then from the
 * released NEKOROBE..NEKOROBE_B range, until dropNekoNum are chosen. Each chosen ID is registered
 * in ballManager.removableBallNum with 0. DropBallSelect and GetDropNekoData then map a random
 * slot to its data.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropBallManager : MonoBehaviour
{
    private List<NekoData> neko;

    [SerializeField]
    private BallManager ballManager;

    [SerializeField]
    private int dropNekoNum = 6;

    public void Init(NekoData leader)
    {
        neko = new List<NekoData>();
        NekoDataManager nekoDataManager = NekoDataManager.instance;
        //解放しているネコの確認
        NekoData.NekoID[] releaseNekoList = nekoDataManager.GetReleaseNeko();

        List<NekoData.NekoID> allNekoData = new List<NekoData.NekoID>();
        List<NekoData.NekoID> config = new List<NekoData.NekoID>();
        //色リストの初期化
        Dictionary<NekoCategory.NekoColor, bool> colorList = new Dictionary<NekoCategory.NekoColor, bool>();
        for (int i = 0; i < (int)NekoCategory.NekoColor.COLORMAX; i++)
            colorList.Add((NekoCategory.NekoColor)i, false);

        // releaseNekoList is indexed by the NekoID's integer value. Entries that are also usable
        // are removed below, so this pool only fills the gaps.
        for (int i = (int)NekoData.NekoID.NEKOROBE; i <= (int)NekoData.NekoID.NEKOROBE_B; i++)
            config.Add(releaseNekoList[i]);

        List<NekoData.NekoID> canUseNeko = NekoDataManager.instance.GetCanUseNekoData();

        for (int i = 0; i < canUseNeko.Count; i++)
        {
            allNekoData.Add(canUseNeko[i]);
            if (canUseNeko[i] <= NekoData.NekoID.NEKOROBE_B)
                config.Remove(canUseNeko[i]);
        }

        //代表ボールの設定
        neko.Add(leader);
        // Taking the leader out of the pool and marking its colour means no later draw repeats
        // that colour.
        allNekoData.Remove(leader.id);
        colorList[leader.color] = true;
        ballManager.removableBallNum.Add(leader.id, 0);

        //代表ネコの色は出ないようにしておこう（重複防止）
        while (neko.Count < dropNekoNum && allNekoData.Count > 0)
        {
            // A candidate whose colour is taken is discarded from the pool. Each pass therefore
            // either shrinks the pool or adds a cat, so the loop ends.
            int rand = Random.Range(0, allNekoData.Count);
            NekoData candidate = nekoDataManager.GetNekoData(allNekoData[rand]);
            if (colorList[candidate.color] == true)
            {
                allNekoData.RemoveAt(rand);
            }
            else
            {
                //未出現のネコの色
                colorList[candidate.color] = true;
                neko.Add(nekoDataManager.GetNekoData(allNekoData[rand]));
                ballManager.removableBallNum.Add(allNekoData[rand], 0);
                allNekoData.RemoveAt(rand);
            }
        }

        //HC以外の通常ネコから6種類被らないように選ぶ
        while (neko.Count < dropNekoNum)
        {
            // Fallback pool, used only while fewer than dropNekoNum cats have been chosen, with
            // the same colour rule.
            int rand = Random.Range(0, config.Count);
            NekoData candidate = nekoDataManager.GetNekoData(config[rand]);
            if (colorList[candidate.color] == true)
            {
                config.RemoveAt(rand);
            }
            else
            {
                //未出現のネコの色
                colorList[candidate.color] = true;
                neko.Add(nekoDataManager.GetNekoData(config[rand]));
                ballManager.removableBallNum.Add(config[rand], 0);
                config.RemoveAt(rand);
            }
        }
    }
    /// <summary>
    /// Takes the first dropNekoNum IDs by enum value, with no colour check and no removableBallNum
    /// registration.
    /// </summary>
    public void TutorialInit()
    {
        neko = new List<NekoData>();
        for (int i = 0; i < dropNekoNum; i++)
        {
            neko.Add(NekoDataManager.instance.GetNekoData((NekoData.NekoID)i));
        }
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so the result is a valid index from 0 to
    /// neko.Count - 1.
    /// </summary>
    public int DropBallSelect()
    {
        return Random.Range(0, neko.Count);
    }
    public NekoData GetDropNekoData(int id)
    {
        return neko[id];
    }
    /// <summary>
    /// A linear search that returns neko.Count when no entry equals nekoData, so callers must check
    /// the result before indexing.
    /// </summary>
    public int GetId(NekoData nekoData)
    {
        int i = 0;
        for (; i < neko.Count; i++)
        {
            if (neko[i] == nekoData)
                break;
        }
        return i;
    }
}
