/*
 * Scene-persistent singleton that collects every child gacha object in child order, so an index
 * picks both a child and its gatyaPrice entry. Product refuses to draw when every cat is maxed or
 * the currency is short. Otherwise it draws until the result is not at max level, charges, levels
 * the cat up, and decrements the table it came from. It then stores the cat in getNeko for
 * GatyaOpenManager and loads the result scene.
 */
using System.Collections.Generic;
using UnityEngine;

//ガチャテーブル作成
//　ガチャ用のプレハブを統合し、管理する
public class GatyaManager : MonoBehaviour {
    private enum Kind : int { TICKET,NEKOCAN }
    [SerializeField]
    int[] gatyaPrice;
    NekoData.NekoID nekoId;
    public GameObject nekocanEmptyPanelPrefab;
    public NekoData getNeko;

    [SerializeField]
    GameObject capsuleBanner;

    List<GameObject> GatyaList;

    int[] personalTable;
    int selectTableNumber;

    private static GatyaManager _instance = null;
    public static GatyaManager instance {
        get {
            return _instance;
        }
    }

    Kind costKind = Kind.NEKOCAN;

    private void Awake() {
        // A later copy destroys itself, so only the first instance and its list remain.
        if (_instance == null) {
            _instance = this;
            GatyaList = new List<GameObject>();
            for (int i = 0; i < this.transform.childCount; ++i) {
                GameObject obj = this.transform.GetChild(i).gameObject;
                GatyaList.Add(obj);
                GatyaData cap = obj.GetComponent<GatyaData>();
                // Each gacha's event flag is cached once here, when the manager first wakes.
                cap.CheckInEventSeason();
            }
            DontDestroyOnLoad(gameObject);
        }
        else {
            Destroy(gameObject);
        }
    }

        //個人のガチャリストを作成する
        void CreatePersonalCapsuleTable(GatyaData dat) {
            dat.CreatePersonalGatyaTable();
        }

    const string PREV_GATYA_KEY = "prevGatyaRabel";
    string prevGatyaRabel = string.Empty;

    bool isFullGatya = false;
    //番号のガチャから購入
    public void Product(int index,GatyaBoard.Kind kind) {

        //複数のガチャを参照する準備
        GatyaData cap = GatyaList[index].GetComponent<GatyaData>();
        // gatyaPrice needs at least as many entries as there are child gacha objects.
        int price = gatyaPrice[index];

        //すべてのねこのスキルが最大なら引き直しが終わらないので引かない
        isFullGatya = cap.CheckFullGatya();
        if (isFullGatya) return;
        if (!CheckCurrency(price, kind)) return;

        //抽選を行う
        NekoData.NekoID id = cap.GatyaSelect();
        NekoData dat = NekoDataManager.instance.GetNekoData(id);

        //最大の場合は次の抽選を行う
        while (dat.skill.CheckLevelMax()) {
            Debug.Log("ひきなおし");
            id = cap.GatyaSelect();
            dat = NekoDataManager.instance.GetNekoData(id);
            Debug.Log(dat.nekoName + "が出た");
        }
        //課金分支払い
        PaymentCurrency(price, kind);

        // Levelling up before UpdatePersonalGatyaTable or UpdatePersonalUpGatyaTable lets a cat
        // that just hit its limit have its count zeroed there.
        NekoDataManager.instance.NekoSkillLvUp(id, 1);
        //選ばれたねこを引いたガチャ配列から減らす
        if (cap.isUpSelect) cap.UpdatePersonalUpGatyaTable(id);
        else cap.UpdatePersonalGatyaTable(id);
        nekoId = id;
        getNeko = dat;
        AudioManager.instance.AllSEStop();
        GameManager.instance.LoadScene("GatyaOpen", 0.3f);
    }

    bool CheckCurrency(int cost, GatyaBoard.Kind kind) {
        bool ret = true;
        // Tickets are not checked here. For nekocan, a shortage opens the empty panel through
        // BoardMaker and returns false.
        if (kind == GatyaBoard.Kind.TICKET) return ret;
        if (!PurchasableCurrencyManager.instance.IsNekocanEnough(cost)) {
            FindObjectOfType<BoardMaker>().CreateBoard(nekocanEmptyPanelPrefab);
            ret = false;
        }
        return ret;
    }

    public void PaymentCurrency(int cost, GatyaBoard.Kind kind) {
        if (kind == GatyaBoard.Kind.TICKET) {
            // A ticket draw costs one ticket whatever the price.
            PlayerDataManager.instance.AddGatyaTicket(-1);
            return;
        }
        PlayerDataManager.instance.GetNekocan(-cost);
    }

    public List<GameObject> GetGatyaList() {
        return GatyaList;
    }

    public GameObject GetGatya(int id) {
        return GatyaList[id];
    }

    public void PushListButton() {
        int groupNum = FindObjectOfType<GatyaListIconMaker>().nowGroupNum;
    }
}
