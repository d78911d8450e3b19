/*
 * Persistent singleton that owns the NekoData components from its inspector list. SetUp must run
 * before any lookup: it loads each component's saved data once and indexes it by id. releaseNeko
 * is the subset of ids that the queries iterate. Every indexed NekoData is saved again when the
 * app pauses or quits.
 */
using UnityEngine;
using System.Collections.Generic;

public class NekoDataManager : MonoBehaviour
{
    private static NekoDataManager _instance = null;
    public static NekoDataManager instance
    {
        get { return _instance; }
    }

    private bool isSetUp = false;
    private Dictionary<NekoData.NekoID, NekoData> data;

	[SerializeField]
	private NekoData.NekoID[] releaseNeko;

	[SerializeField]
	private GameObject[] nekoDataObj;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);

            data = new Dictionary<NekoData.NekoID, NekoData>();

		}
        else
        {
            Destroy(this.gameObject);
        }

    }

    public void SetUp()
    {
        // The guard keeps repeated calls from adding the same ids again, which Dictionary.Add
        // would reject with an exception.
        if (!isSetUp)
        {
			for(int i = 0;i < nekoDataObj.Length;i++)
			{
				NekoData neko = nekoDataObj[i].GetComponent<NekoData>();
				neko.LoadNekoData();
				data.Add(neko.id, neko);
			}
			isSetUp = true;
        }
    }

	public NekoData.NekoID[] GetReleaseNeko()
	{
		return releaseNeko;
	}

    public NekoData GetNekoData(NekoData.NekoID id)
    {
        // Throws KeyNotFoundException for any id that is not indexed, including every id before
        // SetUp.
        return data[id];
    }

    public List<NekoData.NekoID> GetCanUseNekoData()
    {
        List<NekoData.NekoID> list = new List<NekoData.NekoID>();

        for(int i = 0;i < releaseNeko.Length;i++)
        {
            if (data[releaseNeko[i]].canUse)
            {
                list.Add(releaseNeko[i]);
            }
        }

        return list;
    }

    public void GetNeko(NekoData.NekoID id, int num)
    {
        // Receiving num copies of a neko is applied as num skill level-ups.
        NekoSkillLvUp(id, num);
    }

    public bool IsReleaseNeko(NekoData.NekoID id)
    {
		for(int i = 0;i < releaseNeko.Length;i++)
		{
			if(releaseNeko[i] == id)
			{
				return true;
			}
		}
		return false;
    }

    public void NekoSkillLvUp(NekoData.NekoID id,int num)
    {
		NekoData neko = GetNekoData(id);
		neko.NekoSkillLvUp(num);
    }

    //初期解放ネコの確認
    public bool UnLockNeko(NekoData.NekoID id)
    {
        NekoData neko = GetNekoData(id);

        // Returns false for a neko that is already usable, so the unlock flag is saved only once,
        // under the neko's saveKey plus "Use".
        if (neko.canUse)
        {
            return false;
        }
        neko.canUse = true;

        SaveData.instance.Save(neko.saveKey + "Use", 1, false);

        return true;
    }

	public bool CheckNekoComp()
	{
		for(int i = 0;i < releaseNeko.Length;i++)
		{
			// True only when every released neko has reached its skill limit; an empty release
			// list gives true.
			if(data[releaseNeko[i]].skill.level < data[releaseNeko[i]].skill.limitLevel)
			{
				return false;
			}
		}
		return true;
	}

    private void OnApplicationQuit()
    {
		// 読み込んだねこだけを保存する(SetUp前はまだ何もない)
		foreach(NekoData neko in data.Values)
		{
			neko.SaveNekoData();
		}
    }

    private void OnApplicationPause(bool pauseStatus)
    {
		// 読み込んだねこだけを保存する(SetUp前はまだ何もない)
		foreach(NekoData neko in data.Values)
		{
			neko.SaveNekoData();
		}
    }

    public void TutorialInit()
    {
		for(int i = 0;i < releaseNeko.Length;i++)
		{
			data[releaseNeko[i]].TutorialInit();
		}
    }
}
