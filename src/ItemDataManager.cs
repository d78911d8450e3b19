/*
 * Persistent singleton holding data for the four item kinds: the ItemData taken from its children,
 * an in-use flag, and a held count stored in SaveData under saveKey. Init must be called before
 * anything else, since every dictionary stays null until it runs. AddItem and SubItem change
 * counts and save at once. SetHaveItem changes only memory and relies on SaveHaveItem, which also
 * runs on pause and on quit. FishUpRandom draws one value from the fishUpTable entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDataManager : MonoBehaviour {

    public enum KIND
    {
        ITEMSCOREUP = 0,    //スコアアップアイテム
        ITEMFISHUP = 1,     //魚アップアイテム
        ITEMADDTIME = 2,    //制限時間アップアイテム
        ITEMCONNECT4 = 3,   //コネクト-1アイテム
        ITEMMAX=4
    };

    /// <summary>
    /// Backing field for instance, claimed by the first manager to wake.
    /// </summary>
    private static ItemDataManager _instance = null;

    /// <summary>
    /// Indexed by KIND value, so it needs at least ITEMMAX (4) entries.
    /// </summary>
    [SerializeField]
    private string[] saveKey;

    /// <summary>
    /// Once Init has run, all three dictionaries hold one entry for each KIND from 0 to ITEMMAX-1.
    /// </summary>
    public Dictionary<KIND, ItemData> data;
    public Dictionary<KIND, bool> use;
    public Dictionary<KIND, int> have;

    /// <summary>
    /// Copied into fishUp keyed by array index, so key 0 holds the first entry.
    /// </summary>
    [SerializeField]
    private float[] fishUpTable;
    /// <summary>
    /// 名前
    /// </summary>
    public string[] itemName = new string[] { "スコアアップ", "おさかなアップ", "制限時間増加", "コネクト-1" };

    private Dictionary<int, float> fishUp;

    /// <summary>
    /// インスタンス
    /// </summary>
    public static ItemDataManager instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        // The first instance survives scene loads. Any later copy, such as one created when its
        // scene is loaded again, destroys its own GameObject.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void Init()
    {
        data = new Dictionary<KIND, ItemData>();
        use = new Dictionary<KIND, bool>();
        have = new Dictionary<KIND, int>();
        fishUp = new Dictionary<int, float>();


        // Child i of this object supplies the ItemData for KIND i, so the children must follow the
        // enum order and number at least four.
        for (int i = 0; i < (int)KIND.ITEMMAX; i++)
        {

            //データを保持
            data.Add((KIND)i, gameObject.transform.GetChild(i).GetComponent<ItemData>());

            //使用状態をリセット ※保持する必要はない
            use.Add((KIND)i, false);

            //セーブデータから所持状態をロード。セーブデータがない場合は0
            have.Add((KIND)i, SaveData.instance.LoadInt(saveKey[i], 0,false));

        }

        for(int i = 0; i < fishUpTable.Length; i++)
        {
            fishUp.Add(i, fishUpTable[i]);
        }
    }

    //アイテムの種類を渡したら
    //アイテム使用のフラグ管理とかを行う
    public void UseItem(KIND kind)
    {
        switch (kind)
        {
            case KIND.ITEMSCOREUP:
                break;
            case KIND.ITEMFISHUP:
                break;
            case KIND.ITEMADDTIME:
                break;
            case KIND.ITEMCONNECT4:
                break;
        }
    }

    /// <summary>
    /// アイテムデータを取得
    /// </summary>
    /// <param name="kind">種類</param>
    /// <returns>インデックスに指定された型のインスタンス</returns>
    public ItemData GetItemData(KIND kind)
    {
        return data[kind];
    }

    /// <summary>
    /// アイテムのバフ状態を取得
    /// </summary>
    /// <returns></returns>
    public Dictionary<KIND, bool> GetUseItems()
    {
        // Returns the live dictionary, so a caller's writes change the manager's flags directly.
        return use;
    }
    /// <summary>
    /// 所持アイテム数を取得
    /// </summary>
    /// <returns></returns>
    public Dictionary<KIND, int> GetHaveItems()
    {
        // Returns the live dictionary, so a caller's edits bypass saving until SaveHaveItem runs.
        return have;
    }

    /// <summary>
    /// 所持しているアイテム数を取得する
    /// </summary>
    /// <param name="item">種類</param>
    /// <returns>所持数</returns>
    public int GetHaveItem(KIND item)
    {
        return have[item];
    }

    public void AddItem(KIND item,int num)
    {
        // Saves the new total immediately. For example, holding 2 and adding 3 stores 5.
        have[item]+=num;
        SaveData.instance.Save(saveKey[(int)item], have[item],false);
    }

    public void SubItem(KIND item)
    {
        have[item]--;
        SaveData.instance.Save(saveKey[(int)item], have[item],false);
    }

    public float FishUpRandom()
    {
        // The chosen key is an index into fishUpTable, and the value stored there is returned.
        int key = ProbabilityCalclator.DetermineFromDict(fishUp);
        return fishUp[key];
    }

    public void ClearItem()
    {
        // Works because the keys are the consecutive values 0 to 3, so i cast to KIND reaches each
        // one.
        for (int i = 0; i < use.Count; i++)
        {
            use[(KIND)i]=false;
        }
    }
    public void SetHaveItem(KIND item, int num)
    {


        // Adds num to the current count rather than replacing it, and writes nothing to SaveData.
        have[item] += num;

    }

    public void SaveHaveItem()
    {
        for (int i = 0; i < (int)ItemDataManager.KIND.ITEMMAX; i++)
        {
            SaveData.instance.Save(saveKey[i], have[(ItemDataManager.KIND)i], false);
        }
    }
    public void LoardHaveItem()
    {
        // Overwrites the in-memory counts with stored values, discarding any unsaved SetHaveItem
        // changes.
        for (int i = 0; i < (int)ItemDataManager.KIND.ITEMMAX; i++)
        {
            //セーブデータから所持状態をロード。セーブデータがない場合は0
            have[(ItemDataManager.KIND)i] = SaveData.instance.LoadInt(saveKey[i], 0,false);

        }
    }
    void OnApplicationPause(bool pauseStatus)
    {
        // True when the app goes to the background. Saving here keeps the counts even if the app
        // is later closed without OnApplicationQuit running.
        if (pauseStatus)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    private void Save()
    {
        SaveHaveItem();
    }
}
