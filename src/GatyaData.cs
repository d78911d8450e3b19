/*
 * Keeps two weighted "ball box" tables for one gacha: a normal one built from the children of the
 * "normal" object and an up one built from the children of "up". Each cat has a remaining count,
 * stored in SaveData under the save key plus "neko" or "upneko" plus the cat ID. A draw first
 * chooses between the up and normal table using the up percentage. It then reloads the saved
 * counts, refills both tables with boxNum balls per eligible cat when they run out, and picks a
 * cat with chance proportional to its remaining balls. The caller then reports the drawn cat
 * through the matching Update method, which decrements and saves that count. Whenever a table is
 * built, cats whose skill level equals its limit are left out.
 */
using UnityEngine;
using System.Collections.Generic;

public class GatyaData : MonoBehaviour {
    //  イベント開始
    [SerializeField] bool NoEvent;
    [SerializeField, Header("EventStart")]
    private int	startYear;
    [SerializeField] private int startMonth;
    [SerializeField] private int startDay;
    [SerializeField] private int startHour;
    //  イベント終了
    [SerializeField, Header("EventEnd")]
    private int endYear;
    [SerializeField] private int endMonth;
    [SerializeField] private int endDay;
    [SerializeField] private int endHour;
    /// <summary>
    /// Prefix of every SaveData key written here, so two gacha objects with the same key share
    /// their counts.
    /// </summary>
    [SerializeField] private string _saveKey = string.Empty; //キー
    [SerializeField] private string gatyaName = string.Empty;   //ガチャの名前
    /// <summary>
    /// Number of balls each eligible cat receives when InitializePersonalGatyaTable refills the
    /// tables.
    /// </summary>
    [SerializeField] private int boxNum = 3;    //配列の数
    /// <summary>
    /// Percentage passed to ProbabilityCalclator.DetectFromPercent in GatyaSelect; at 0 the up
    /// table is never chosen there.
    /// </summary>
    [SerializeField] private float up=0;
    //バナーの画像
    [SerializeField] public Sprite bannerImage;
    /// <summary>
    /// Cached by CheckInEventSeason and returned by GetIsEventSeason; it stays false until that
    /// method runs.
    /// </summary>
    private bool isEventSeason = false;
    public string saveKey { get { return _saveKey; } }
    public List<GatyaNekoData> gatyaNekoList;   //ガチャテーブル
    private List<GatyaNekoData> gatyaUpNekoList;// ガチャアップテーブル
    /// <summary>
    /// The lists fix the walk order for the cumulative pick, and the dictionaries hold each cat's
    /// remaining balls. A cat ID appearing twice under one parent makes Dictionary.Add throw.
    /// </summary>
    public Dictionary<NekoData.NekoID, int> gatyaNekoDic;
    public Dictionary<NekoData.NekoID, int> gatyaUpNekoDic;
    // Use this for initialization

    private void Awake() {
        // Skill levels are read here, so NekoDataManager must already be set up when this object
        // wakes.
        InitGatyaList();
    }

    //通常リストとアップリストの初期化
    void InitGatyaList() {
        // Every entry starts at count 0; the real counts come from CreatePersonalGatyaTable before
        // a draw.
        gatyaNekoList = new List<GatyaNekoData>();
        gatyaUpNekoList = new List<GatyaNekoData>();

        gatyaNekoDic = new Dictionary<NekoData.NekoID, int>();
         gatyaUpNekoDic = new Dictionary<NekoData.NekoID, int>();
        //通常配列の確率配列
        Transform tr = this.transform.Find("normal");
        // Needs a child named "normal": Find returns null otherwise and reading childCount throws.
        for (int i = 0; i < tr.childCount; i++) {
            GameObject obj = tr.GetChild(i).gameObject;
            NekoData dat = NekoDataManager.instance.GetNekoData(obj.GetComponent<GatyaNekoData>().nekoID);
            // A cat already at its skill limit is skipped, so it can never be drawn from this
            // table.
            if (dat.skill.level == dat.skill.limitLevel) {
                continue;
            }
            gatyaNekoList.Add(obj.GetComponent<GatyaNekoData>());
            gatyaNekoDic.Add(obj.GetComponent<GatyaNekoData>().nekoID, 0);

        }
        //アップ配列の確率配列
          tr = this.transform.Find("up");
        for (int i = 0; i < tr.childCount; i++) {
            GameObject obj = tr.GetChild(i).gameObject;
            NekoData dat = NekoDataManager.instance.GetNekoData(obj.GetComponent<GatyaNekoData>().nekoID);
            if (dat.skill.level == dat.skill.limitLevel) {
                continue;
            }
            gatyaUpNekoList.Add(obj.GetComponent<GatyaNekoData>());
            gatyaUpNekoDic.Add(obj.GetComponent<GatyaNekoData>().nekoID, 0);
        }
    }


    //保存済みのガチャの個数を読み込む
    public void CreatePersonalGatyaTable() {
        for (int i=0;i<gatyaNekoList.Count;i++) {
            // A missing key loads as 0, and a zero count makes the next draw refill the tables.
            gatyaNekoDic[gatyaNekoList[i].nekoID]=SaveData.instance.LoadInt(_saveKey+"neko"+gatyaNekoList[i].nekoID, 0,false);
            Debug.Log("ねこ" + i + "には" + gatyaNekoDic[gatyaNekoList[i].nekoID] + "コ入っています");
        }

        for (int i = 0; i < gatyaUpNekoList.Count; i++) {
            gatyaUpNekoDic[gatyaUpNekoList[i].nekoID] = SaveData.instance.LoadInt(_saveKey + "upneko" + gatyaUpNekoList[i].nekoID, 0,false);
            Debug.Log("ねこ" + i + "には" + gatyaUpNekoDic[gatyaUpNekoList[i].nekoID] + "コ入っています");
        }
    }

    //ガチャから取り出したねこをリストから減らす
    public void UpdatePersonalGatyaTable(NekoData.NekoID index) {
        // Decrements and saves the drawn cat's count, so a count of 3 is written as 2. If the cat
        // has reached its limit, the count is zeroed instead. The index must be a key of
        // gatyaNekoDic, or the indexer throws.
        NekoData dat = NekoDataManager.instance.GetNekoData(index);
        if (dat.skill.level == dat.skill.limitLevel) {
            gatyaNekoDic[index] = 0;
            SaveData.instance.Set(_saveKey + "neko" + index, 0,false);
        }
        else {
            SaveData.instance.Set(_saveKey + "neko" + index, --gatyaNekoDic[index],false);
            Debug.Log("ねこ配列" + index + "に" + gatyaNekoDic[index] + "コ入れます");
        }
        // Commits the Set calls above to storage.
        SaveData.instance.Save();
    }

    //アップガチャから取り出したねこをリストから減らす
    public void UpdatePersonalUpGatyaTable(NekoData.NekoID index) {
        // Mirrors UpdatePersonalGatyaTable for the up table and its "upneko" keys.
        NekoData dat = NekoDataManager.instance.GetNekoData(index);
        if (dat.skill.level == dat.skill.limitLevel) {
            gatyaUpNekoDic[index] = 0;
            SaveData.instance.Set(_saveKey + "upneko" + index, 0,false);
        }
        else {
            SaveData.instance.Set(_saveKey + "upneko" + index, --gatyaUpNekoDic[index],false);
            Debug.Log("ねこ配列" + index + "に" + gatyaUpNekoDic[index] + "コ入れます");
        }
        SaveData.instance.Save();
    }

    //ガチャ確率リストの初期化
    void InitializePersonalGatyaTable() {
        //通常配列の確率配列
        Transform tr = this.transform.Find("normal");
        // Rebuilds both tables from the children, reapplies the skill-limit filter, gives each
        // remaining cat boxNum balls and writes those counts, with one Save at the end. With
        // boxNum 3 and four eligible cats, the normal table holds 12 balls.
        gatyaNekoList = new List<GatyaNekoData>();
        gatyaNekoDic = new Dictionary<NekoData.NekoID, int>();
        Debug.Log("個人ガチャテーブルを初期化します");
        for (int i = 0; i < tr.childCount; i++) {
            GameObject obj = tr.GetChild(i).gameObject;
            NekoData dat = NekoDataManager.instance.GetNekoData(obj.GetComponent<GatyaNekoData>().nekoID);
            if (dat.skill.level == dat.skill.limitLevel) {
                continue;
            }
            gatyaNekoList.Add(obj.GetComponent<GatyaNekoData>());
            gatyaNekoDic.Add(obj.GetComponent<GatyaNekoData>().nekoID, boxNum);
            SaveData.instance.Set(_saveKey + "neko" + obj.GetComponent<GatyaNekoData>().nekoID, boxNum,false);
        }
        //アップ配列の確率配列
        gatyaUpNekoList = new List<GatyaNekoData>();
        gatyaUpNekoDic = new Dictionary<NekoData.NekoID, int>();
        Debug.Log("個人ガチャテーブルを初期化します");
        tr = this.transform.Find("up");
        for (int i = 0; i < tr.childCount; i++) {
            GameObject obj = tr.GetChild(i).gameObject;
            NekoData dat = NekoDataManager.instance.GetNekoData(obj.GetComponent<GatyaNekoData>().nekoID);
            if (dat.skill.level==dat.skill.limitLevel) {
                continue;
            }
            gatyaUpNekoList.Add(obj.GetComponent<GatyaNekoData>());
            gatyaUpNekoDic.Add(obj.GetComponent<GatyaNekoData>().nekoID, boxNum);
            SaveData.instance.Set(_saveKey + "upneko" + obj.GetComponent<GatyaNekoData>().nekoID, boxNum,false);
        }
        SaveData.instance.Save();
    }




    //配列の再初期化が必要か
    bool IsResetTable() {
        // Returns true as soon as any normal-table cat has 0 or fewer balls, so one emptied entry
        // refills both tables. It reads only gatyaNekoDic, also when it is called from the up
        // draw.
        bool flg = false;
        for (int i = 0; i < gatyaNekoList.Count; ++i) {
            if (gatyaNekoDic[gatyaNekoList[i].nekoID]<=0) {
                flg = true;
                break;
            }
        }
        return flg;
    }

    //すべてのねこのスキルが最大か(引けるねこがいない)
    public bool CheckFullGatya() {
        // Scans every GatyaNekoData below this object, inactive ones included, in both groups;
        // with none found it returns true.
        foreach (GatyaNekoData neko in GetComponentsInChildren<GatyaNekoData>(true)) {
            if (!NekoDataManager.instance.GetNekoData(neko.nekoID).skill.CheckLevelMax()) { return false; }
        }
        return true;
    }

    //最後の抽選がアップテーブルからだったか
    public bool isUpSelect { get; private set; }

    //ガチャから引いたねこを返す
    public NekoData.NekoID GatyaSelect() {
        //%で取り出す
        isUpSelect = ProbabilityCalclator.DetectFromPercent(up) && up != 0;
        if (isUpSelect) {
            return GatyaUpNekoSelect();
        }
        else {
            return GatyaNekoSelect();
        }

    }

    //普通リストガチャ
    public NekoData.NekoID GatyaNekoSelect() {
        // Weighted pick: a random integer in [0, total) is walked through running sums of the
        // counts. With counts 3, 1, 2 the total is 6 and the running sums are 3, 4, 6. A pick of 3
        // lands on the second cat and a pick of 4 on the third.
        float allPercent = 0;   //合計数
        int totalProbability = 0;//合計
        int selectNeko = 0; //選ばれた猫
                            //配列の中にあるボール数をカウント
        CreatePersonalGatyaTable();
        for (int i = 0; i < gatyaNekoList.Count; ++i) {
            totalProbability += gatyaNekoDic[gatyaNekoList[i].nekoID];
        }
        //配列数が0以下なら配列を初期化する(ガチャの確率が減っていくのでそのままプログラムで、初期化してもらうようにしました)
       if (totalProbability <= 0 || IsResetTable()) {
            // The refill also rebuilds the lists, so the recount below sees the filtered entries.
            InitializePersonalGatyaTable();
        }
        //通常リストのねこがすべてスキル最大ならアップリストから引く
        if (gatyaNekoList.Count == 0) {
            isUpSelect = true;
            return GatyaUpNekoSelect();
        }

        //初期化後、もう一度ボール数を数える
        totalProbability = 0;
        for (int i = 0; i < gatyaNekoList.Count; ++i) {
            totalProbability += gatyaNekoDic[gatyaNekoList[i].nekoID];
        }
        Debug.Log("個人ガチャテーブル個数:" + totalProbability);
        // The integer Random.Range excludes its maximum, so pick runs from 0 to totalProbability -
        // 1.
        int pick = UnityEngine.Random.Range(0, totalProbability);
        Debug.Log(pick+"番がでました");
        for (int i = 0; i < gatyaNekoList.Count; ++i) {
            allPercent += gatyaNekoDic[gatyaNekoList[i].nekoID];
            if (pick < allPercent) {
                //いーんじゃね
                Debug.Log(allPercent + "％内です");
                selectNeko = i;
                break;
            }
        }
        NekoData nk = NekoDataManager.instance.GetNekoData(gatyaNekoList[selectNeko].nekoID);
        // A cat that is already usable gets exactly one more pick from the same table, and that
        // second result stands whatever it is. Counts are not changed here.
        if (nk.canUse) {
             Debug.Log("ダブりなのでもう一度だけ抽選");
            Debug.Log("個人ガチャテーブル個数:" + totalProbability);
            pick = UnityEngine.Random.Range(0, totalProbability);
            Debug.Log(pick + "番がでました");
            allPercent = 0;
            for (int i = 0; i < gatyaNekoList.Count; ++i) {
                allPercent += gatyaNekoDic[gatyaNekoList[i].nekoID];
                if (pick < allPercent) {
                    //いーんじゃね
                    Debug.Log(allPercent + "％内です");
                    selectNeko = i;
                    break;
                }
            }
        }
        return gatyaNekoList[selectNeko].nekoID;
    }

    //アップリストガチャ
    public NekoData.NekoID GatyaUpNekoSelect() {
        float allPercent = 0;   //合計数
        int totalProbability = 0;//合計
        int selectNeko = 0; //選ばれた猫
                            //配列の中にあるボール数をカウント
        CreatePersonalGatyaTable();
        for (int i = 0; i < gatyaUpNekoList.Count; ++i) {
            totalProbability += gatyaUpNekoDic[gatyaUpNekoList[i].nekoID];
        }
        //配列数が0以下なら配列を初期化する(ガチャの確率が減っていくのでそのままプログラムで、初期化してもらうようにしました)

        if (totalProbability <= 0 ||IsResetTable()) {
            InitializePersonalGatyaTable();
        }
        //アップリストのねこがすべてスキル最大なら通常リストから引く
        if (gatyaUpNekoList.Count == 0) {
            isUpSelect = false;
            return GatyaNekoSelect();
        }

        //初期化後、もう一度ボール数を数える
        totalProbability = 0;
        for (int i = 0; i < gatyaUpNekoList.Count; ++i) {
            totalProbability += gatyaUpNekoDic[gatyaUpNekoList[i].nekoID];
        }
        Debug.Log("個人ガチャテーブル個数:" + totalProbability);
        int pick = UnityEngine.Random.Range(0, totalProbability);
        Debug.Log(pick + "番がでました");

        for (int i = 0; i < gatyaUpNekoList.Count; ++i) {
            allPercent += gatyaUpNekoDic[gatyaUpNekoList[i].nekoID];
            if (pick < allPercent) {
                //いーんじゃね
                Debug.Log(allPercent + "％内です");
                selectNeko = i;
                break;
            }
        }
        NekoData nk = NekoDataManager.instance.GetNekoData(gatyaUpNekoList[selectNeko].nekoID);
        if (nk.canUse) {
            Debug.Log("ダブりなのでもう一度だけ抽選");
            Debug.Log("個人ガチャテーブル個数:" + totalProbability);
            pick = UnityEngine.Random.Range(0, totalProbability);
            Debug.Log(pick + "番がでました");
            allPercent = 0;
            for (int i = 0; i < gatyaUpNekoList.Count; ++i) {
                allPercent += gatyaUpNekoDic[gatyaUpNekoList[i].nekoID];
                if (pick < allPercent) {
                    //いーんじゃね
                    Debug.Log(allPercent + "％内です");
                    selectNeko = i;
                    break;
                }
            }
        }
            return gatyaUpNekoList[selectNeko].nekoID;
    }


    public bool CheckInEventSeason() {
        // NoEvent short-circuits to true; otherwise EventCheck compares the configured start and
        // end.
        if (NoEvent) {
            isEventSeason=true;
            return isEventSeason;
        }
        isEventSeason = EventCheck.CheckInEventSeason(startYear, startMonth, startDay, startHour, endYear, endMonth, endDay, endHour);
        return isEventSeason;
    } 

    public bool GetIsEventSeason() {
        return isEventSeason;
    }

    /// <summary>
    /// Writes the current counts without calling SaveData.Save. Unity calls OnApplicationPause on
    /// both pause and resume, so this runs on both.
    /// </summary>
    void Save() {
        for(int i=0;i < gatyaNekoList.Count; i++) {
            SaveData.instance.Set(_saveKey + "neko" + gatyaNekoList[i].nekoID, gatyaNekoDic[gatyaNekoList[i].nekoID],false);
        }

        for (int i = 0; i < gatyaUpNekoList.Count; i++) {
            SaveData.instance.Set(_saveKey + "upneko" + gatyaUpNekoList[i].nekoID, gatyaUpNekoDic[gatyaUpNekoList[i].nekoID],false);
        }
    }

    void OnApplicationQuit() {
        Save();
    }

    void OnApplicationPause(bool pauseStatus) {
        Save();
    }
}
